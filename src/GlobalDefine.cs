/*
 * Shared constants: a scale factor, zero-based quest and gun ids, object tag strings, and gun type
 * numbers, all static readonly, so they are read at runtime rather than copied into callers at
 * compile time.
 */
using UnityEngine;

public static class GlobalDefine
{
    /// <summary>
    /// Read-only multiplier; its uses lie outside these files.
    /// </summary>
    public static readonly float SCALE_RATIO = 0.1f;
}
/// <summary>
/// Quest ids count from 0, so QUEST1 is 0 and QUESTn is n − 1, matching zero-based list positions.
/// </summary>
public static class QuestID
{
    public static readonly int QUEST1 = 0;
    public static readonly int QUEST2 = 1;
    public static readonly int QUEST3 = 2;
    public static readonly int QUEST4 = 3;
    public static readonly int QUEST5 = 4;
    public static readonly int QUEST6 = 5;
    public static readonly int QUEST7 = 6;
    public static readonly int QUEST8 = 7;
    public static readonly int QUEST9 = 8;
    public static readonly int QUEST10 = 9;
    public static readonly int QUEST11 = 10;
    public static readonly int QUEST12 = 11;
    public static readonly int QUEST13 = 12;
    public static readonly int QUEST14 = 13;
    public static readonly int QUEST15 = 14;
    public static readonly int QUEST16 = 15;
    public static readonly int QUEST17 = 16;
    public static readonly int QUEST18 = 17;
    public static readonly int QUEST19 = 18;
    public static readonly int QUEST20 = 19;
}
/// <summary>
/// Gun ids also start at 0: GUN1 is 0 and GUN11 is 10.
/// </summary>
public static class GunId
{
    public static readonly int GUN1 = 0;
    public static readonly int GUN2 = 1;
    public static readonly int GUN3 = 2;
    public static readonly int GUN4 = 3;
    public static readonly int GUN5 = 4;
    public static readonly int GUN6 = 5;
    public static readonly int GUN7 = 6;
    public static readonly int GUN8 = 7;
    public static readonly int GUN9 = 8;
    public static readonly int GUN10 = 9;
    public static readonly int GUN11 = 10;
}
/// <summary>
/// Each string has to equal a tag defined in Unity's tag list exactly, case included, for tag
/// checks against these objects to match.
/// </summary>
public static class Tags
{
    public static readonly string GUN = "Gun";
    public static readonly string BULLET = "Bullet";
    public static readonly string ENEMY = "Enemy";
    public static readonly string FISH = "Fish";
    public static readonly string EASYFISH = "EasyFish";
    public static readonly string HARDFISH = "HardFish";
    public static readonly string GENERALFISH = "GeneralFish";
    public static readonly string BULLETBOSS = "BulletBoss";
    public static readonly string BOSS = "Boss";
    public static readonly string LIMIT = "Limit";
}
/// <summary>
/// Holds a type, an id, an unlocked flag and a price, all private, with no members that read or
/// write them.
/// </summary>
public class GunInfo
{
    private int typeId;
    private int id;
    private bool unlocked;
    private int money;
}
/// <summary>
/// Unlike GunId, these values start at 1, so TYPE1 is 1, not 0.
/// </summary>
public static class TypeGun
{
    public static readonly int TYPE1 = 1;
    public static readonly int TYPE2 = 2;
    public static readonly int TYPE3 = 3;

}
