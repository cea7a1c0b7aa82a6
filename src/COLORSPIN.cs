/// <summary>
/// The five slice colours of the daily spin wheel, in the same order the scene builder names its
/// slices.
/// </summary>
public enum COLORSPIN
{
    RED,
    BLUE,
    PURPLE,
    GREEN,
    YELLOW
}
