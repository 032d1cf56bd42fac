/*
 * Outcomes passed to RecordResolution: Failure is 0, Success 1, Cancelled 2 and InvalidProduct 3.
 */
namespace GoogleMobileAds.Api
{
    public enum PurchaseResolutionType
    {
        Failure = 0,
        Success = 1,
        Cancelled = 2,
        InvalidProduct = 3
    }
}
