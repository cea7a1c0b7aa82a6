/*
 * Serializable quest records with target fish counts, progress, coin rewards and a date-time, plus
 * the string keys used for saved data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TaskList
{
    /// <summary>
    /// Stored beside the task list, so both are saved and loaded together.
    /// </summary>
    public int numDailyGift;
    public List<Task> taskList;
}


[Serializable]
public class Task
{
    public int id;
    /// <summary>
    /// A true value pairs with idGunRequire to name the gun the task needs.
    /// </summary>
    public bool gunRequire;
    public bool fairyRequire;
    public int idGunRequire;
    public string infoTask;
    public int requirementFish;
    /// <summary>
    /// Progress held as a whole number, a percentage by its name.
    /// </summary>
    public int percentDone;
    public int numCoin;

    [Header("Date Time")]
    [Range(0, 31)]
    public int day;
    [Range(0, 12)]
    public int month;
    public int year;
    [Range(0, 23)]
    public int numHour;
    [Range(0, 60)]
    public int numMinute;
    [Range(0, 60)]
    public int numSecond;
    public State stateTask;
}

public static class KEY
{
    /// <summary>
    /// Each string names one saved entry; equal strings address the same entry.
    /// </summary>
    public static readonly string KEY_ALLTASK = "AllTaskList";
    public static readonly string KEY_TASK = "TaskList";
    public static readonly string KEY_GUN = "GunList";
    public static readonly string KEY_BOSS = "BossList";
    /// <summary>
    /// Has the same value as STOREDATA.WEAPONLIST, so both keys reach one stored weapon list.
    /// </summary>
    public static readonly string KEY_WEAPON_STORE = "WeaponList";
    /// <summary>
    /// Has the same value as STOREDATA.FAIRYLIST, so both keys reach one stored fairy list.
    /// </summary>
    public static readonly string KEY_FAIRYSTORE = "FairyList";
    public static readonly string KEY_BOSSREQUIRE = "BossRequire";
    public static readonly string KEY_FIRST = "Key_First";
    public static readonly string KEY_FAIRYINUSE = "Key_FairyInUse";
    public static readonly string KEY_STAGE = "Key_Stage";
}
public static class FAIRYKEY
{
    public static readonly string FAIRY = "Fairy";
}
public static class STOREDATA
{
    public static readonly string FAIRYLIST = "FairyList";
    public static readonly string WEAPONLIST = "WeaponList";
    public static readonly string WEAPONDATABASE = "StoreWeaponDatabase";
    public static readonly string FAIRYDATABASE = "StoreFairyDatabase";
}
