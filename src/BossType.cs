/// <summary>
/// The four summonable bosses; BossPopup uses each value as an index into FishManager's boss list.
/// </summary>
public enum BossType
{
    SUMMON1,
    SUMMON2,
    SUMMON3,
    SUMMON4
}
