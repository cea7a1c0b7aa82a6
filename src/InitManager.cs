/*
 * Reads the saved all-task, daily-task and boss-requirement strings from PlayerPrefs on each
 * access, without caching them.
 */
using UnityEngine;

public class InitManager : Singleton<InitManager>
{
    public string CheckKeyAllList
    {
        get { return PlayerPrefs.GetString(KEY.KEY_ALLTASK); }
    }

    public string CheckKeyDailyList
    {
        get { return PlayerPrefs.GetString(KEY.KEY_TASK); }
    }

    public string CheckKeyBossList
    {
        get { return PlayerPrefs.GetString(KEY.KEY_BOSSREQUIRE); }
    }
}
