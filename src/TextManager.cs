/*
 * Holds the game's display strings in plain public string and list fields, shared through one
 * static instance. The [Serializable] mark and the public fields let a field-by-name serializer
 * such as JsonUtility fill all of them from one JSON object.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class TextManager
{
    /// <summary>
    /// Built when the type loads, so every field reads null until text is assigned.
    /// </summary>
    public static TextManager instance = new TextManager();

    public string btnOk, btnCancel, btnDone;
    public string nameGold, nameDiamond;
    public string messageReward, messageAskTrade, messageAskDontEnough;
    public string videoRewardMessage, videoRewardAlert, videoRewardOffline;
    public string chargingTitle, chargingTitleName, chargingTab;
    public string settingTitle, settingLanguage;
    public string loadingMap, questReward;
    public string storeNamGun, storeUpgrade, storeGoldBuy, storeCrackRequire;
    public string bossInfoTitle, tabTiger, tabPhonix, tabTurtle, tabDragon;
    public string tabInfoTiger, tabInfoPhonix, tabInfoTurtle, tabInfoDragon;
    public string skillTiger, skillPhonix, skillTurtle, skillDragon;
    public string fairyInfoTitle, fairyDescription;
    public string fairyAquariusName, fairyPiscesName, fairyAriesName, fairyTaurusName, fairyGeminiName, fairyCancerName;
    public string fairyLeoName, fairyVirgoName, fairyLibraName, fairyScorpiusName, fairySagittariusName, fairyCapricornName;
    public string fairyAquariusDes, fairyPiscesDes, fairyAriesDes, fairyTaurusDes, fairyGeminiDes, fairyCancerDes;
    public string fairyLeoDes, fairyVirgoDes, fairyLibraDes, fairyScorpiusDes, fairySagittariusDes, fairyCapricornDes;
    /// <summary>
    /// Null until assigned, so indexing one of these lists before loading throws
    /// NullReferenceException.
    /// </summary>
    public List<string> fish;
    public List<string> questMainList;
    public List<string> questDailyList;
}
