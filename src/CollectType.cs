/// <summary>
/// Whether an item was obtained by buying it or with cracks.
/// </summary>
public enum CollectType
{
    ByBought,
    ByCrack
}
