/// <summary>
/// Three placements: Middle, Bottom, and a second bottom value, Bottom02.
/// </summary>
public enum Position
{
    Middle = 0,
    Bottom = 1,
    Bottom02 = 2
}
