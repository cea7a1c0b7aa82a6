/// <summary>
/// Whether a fish is swimming or dead.
/// </summary>
public enum FishState
{
    SWIMING,
    DIED
}
