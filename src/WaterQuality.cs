/// <summary>
/// The same three water quality levels, declared in the global namespace.
/// </summary>
public enum WaterQuality
{
    High = 2,
    Medium = 1,
    Low = 0
}
