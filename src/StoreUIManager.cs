/*
 * Runs the weapon and fairy store. On Awake it either loads both item lists from PlayerPrefs JSON,
 * or resets the three currencies to configured defaults and stores the inspector lists as the
 * saved data. UI buttons first call ShowWeaponInformation or ShowFairyInformation, which set
 * selectedWeapon or selectedFairy; every unlock and upgrade method acts only on that selection.
 * Each successful purchase takes currency through CoinManager, changes the selected entry in
 * place, rewrites both lists to PlayerPrefs and refreshes the balance texts through UIManager.
 * Weapon and Fairy hold per-item prices, levels and unlock flags, plus helpers that build price
 * strings and scaled stats.
 */
using System.Collections.Generic;
using System.Text;
using Unicorn;
using UnityEngine;
using UnityEngine.UI;

public class StoreUIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened StoreUIManager.
    /// </summary>
    public static StoreUIManager Instance;
    /// <summary>
    /// Reference to an entry inside weaponDatabase.weaponList, so level or unlock changes made
    /// through it are what SaveDatabase writes out.
    /// </summary>
    public Weapon selectedWeapon;
    /// <summary>
    /// Set only by ShowFairyInformation; ShowWeaponInformation clears it, so at most one of the two
    /// selections is non-null at a time.
    /// </summary>
    private Fairy selectedFairy;

    /// <summary>
    /// When set, Awake skips loading stored lists, resets the three currencies to the defaults
    /// below and overwrites the saved lists with the inspector values.
    /// </summary>
    [Header("Reset Database to Default Data (Below)")]
    public bool resetDatabase;
    [Header("Default Resource")]
    public int defaultCoin;
    public int defaultDiamond;
    public int defaultCrack;
    [Header("Weapon and Fairy Store")]
    public GameObject weaponStore;
    public GameObject fairyStore;
    public GameObject weaponButtonContent;
    public GameObject fairyButtonContent;
    public Image itemImage;
    [Header("Default Weapon Data")]
    public WeaponList weaponDatabase = new WeaponList();
    public FairyList fairyDatabase = new FairyList();
    [Header("Unlock Panel")]
    public GameObject unlockInfoPanel;
    public Text informationTxt;
    public Button unlockBtn;
    [Header("Upgrade Panel")]
    public GameObject upgradePanel;
    public GameObject upgradePowerButtonPanel;
    public GameObject upgradeSpeedButtonPanel;
    /// <summary>
    /// Shown instead of upgradePowerButtonPanel when the selected weapon has a nonzero crack price
    /// for power; see ShowUpgradeButton.
    /// </summary>
    public GameObject crackUpgradePowerBtn;
    public GameObject crackUpgradeSpeedBtn;
    public Text damageLevelTxt;
    public Text bulletSpeedLevelTxt;
    public Slider powerSlider;
    public Slider speedSlider;
    [Header("Prefab")]
    public GameObject WeaponButton;
    public GameObject FairyButton;
    public GameObject upgradePnl;
    public Text cointxt;
    public Text diamondtxt;
    public Text cracktxt;

    private void Awake()
    {
        // Unity's bool conversion treats a destroyed component as false, so a destroyed previous
        // instance is simply replaced.
        if (!Instance)
        {
            Instance = this;
        }
        else
        {
            // Destroys only the older StoreUIManager component, not its GameObject, so the newest
            // one becomes Instance.
            DestroyImmediate(Instance);
            Instance = this;
        }

        if (resetDatabase)
        {
            ResetDatabase();
        }
        else
        {
            ReadWeaponDatabase();
            ReadFairyDatabase();
        }
    }



    private void Reset()
    {
        
    }
    
    private void OnEnable()
    {

    }

    #region IN-GAME METHOD

    /// <summary>
    /// Copies the three CoinManager balances into UIManager's texts; called after each successful
    /// purchase and on each store tab switch.
    /// </summary>
    public void UpdateAllCoin()
    {
        UIManager.Instance.coinTxt.text = CoinManager.Instance.Coins.ToString();
        UIManager.Instance.diamonTxt.text = CoinManager.Instance.Diamons.ToString();
        UIManager.Instance.crackTxt.text = CoinManager.Instance.Cracks.ToString();
    }

    private void ReadWeaponDatabase()
    {
        // With no saved key, the inspector list is used as is.
        if (PlayerPrefs.HasKey(STOREDATA.WEAPONDATABASE))
        {
            // FromJsonOverwrite fills the existing object rather than creating one, so fields
            // absent from the stored JSON keep their inspector values.
            JsonUtility.FromJsonOverwrite(PlayerPrefs.GetString(STOREDATA.WEAPONDATABASE), weaponDatabase);
        }
    }

    private void ReadFairyDatabase()
    {
        if (PlayerPrefs.HasKey(STOREDATA.FAIRYDATABASE))
        {
            JsonUtility.FromJsonOverwrite(PlayerPrefs.GetString(STOREDATA.FAIRYDATABASE), fairyDatabase);
        }
    }

    /// <summary>
    /// Empties each currency by removing its whole current balance before adding the default. For
    /// example, 350 coins becomes 0 through RemoveCoins(350), then defaultCoin through AddCoins.
    /// SaveDatabase then stores the inspector lists, replacing saved unlocks and levels.
    /// </summary>
    private void ResetDatabase()
    {
        CoinManager.Instance.RemoveCoins(CoinManager.Instance.Coins);
        CoinManager.Instance.AddCoins(defaultCoin);
        CoinManager.Instance.RemoveDiamons(CoinManager.Instance.Diamons);
        CoinManager.Instance.AddDiamons(defaultDiamond);
        CoinManager.Instance.RemoveCracks(CoinManager.Instance.Cracks);
        CoinManager.Instance.AddCracks(defaultCrack);
        SaveDatabase();
    }

    /// <summary>
    /// Only sets the two PlayerPrefs strings; writing them to disk follows Unity's usual
    /// PlayerPrefs save behaviour.
    /// </summary>
    private void SaveDatabase()
    {
        string data = JsonUtility.ToJson(weaponDatabase);
        PlayerPrefs.SetString(STOREDATA.WEAPONDATABASE, data);
        PlayerPrefs.SetString(STOREDATA.FAIRYDATABASE, JsonUtility.ToJson(fairyDatabase));
    }

    #endregion
    #region STORE MANAGE
    public void CoinUpgradePower()
    {
        // All three guards must hold: a weapon is selected, the coins cover upgradePowerCoin, and
        // powerLevel is below MAX_POWER_LEVEL. At level 19 one more purchase reaches 20, and later
        // calls change nothing.
        if (selectedWeapon != null && CoinManager.Instance.Coins >= selectedWeapon.upgradePowerCoin && selectedWeapon.powerLevel < Weapon.MAX_POWER_LEVEL)
        {
            CoinManager.Instance.RemoveCoins(selectedWeapon.upgradePowerCoin);
            selectedWeapon.powerLevel++;
            // The slider is stepped rather than set from powerLevel, so it stays in step only
            // because ShowWeaponInformation loaded it from the level.
            powerSlider.value++;
            SaveDatabase();
            UpdateAllCoin();
        }
        else
            return;
    }

    /// <summary>
    /// Same flow as CoinUpgradePower, paid from the diamond balance with upgradePowerDiamond.
    /// </summary>
    public void DiamondUpgradePower()
    {
        if (selectedWeapon != null && CoinManager.Instance.Diamons >= selectedWeapon.upgradePowerDiamond && selectedWeapon.powerLevel < Weapon.MAX_POWER_LEVEL)
        {
            CoinManager.Instance.RemoveDiamons(selectedWeapon.upgradePowerDiamond);
            selectedWeapon.powerLevel++;
            powerSlider.value++;
            SaveDatabase();
            UpdateAllCoin();
        }
        else
            return;
    }

    /// <summary>
    /// Crack-priced power upgrade; ShowUpgradeButton exposes it only when upgradePowerCrack is
    /// nonzero.
    /// </summary>
    public void CrackUpgradePower()
    {
        if (selectedWeapon != null && CoinManager.Instance.Cracks >= selectedWeapon.upgradePowerCrack && selectedWeapon.powerLevel < Weapon.MAX_POWER_LEVEL)
        {
            CoinManager.Instance.RemoveCracks(selectedWeapon.upgradePowerCrack);
            selectedWeapon.powerLevel++;
            powerSlider.value++;
            SaveDatabase();
            UpdateAllCoin();
        }
        else
            return;
    }

    /// <summary>
    /// Speed counterpart of CoinUpgradePower, capped at MAX_SPEED_LEVEL (10) and stepping
    /// speedSlider.
    /// </summary>
    public void CoinUpgradeSpeed()
    {
        if (selectedWeapon != null && CoinManager.Instance.Coins >= selectedWeapon.upgradeSpeedCoin && selectedWeapon.speedLevel < Weapon.MAX_SPEED_LEVEL)
        {
            CoinManager.Instance.RemoveCoins(selectedWeapon.upgradeSpeedCoin);
            selectedWeapon.speedLevel++;
            speedSlider.value++;
            SaveDatabase();
            UpdateAllCoin();
        }
        else
            return;
    }

    /// <summary>
    /// Speed upgrade paid in diamonds; same guards and save order as the coin version.
    /// </summary>
    public void DiamondUpgradeSpeed()
    {
        if (selectedWeapon != null && CoinManager.Instance.Diamons >= selectedWeapon.upgradeSpeedDiamond && selectedWeapon.speedLevel < Weapon.MAX_SPEED_LEVEL)
        {
            CoinManager.Instance.RemoveDiamons(selectedWeapon.upgradeSpeedDiamond);
            selectedWeapon.speedLevel++;
            speedSlider.value++;
            SaveDatabase();
            UpdateAllCoin();
        }
        else
            return;
    }

    /// <summary>
    /// Speed upgrade paid in cracks, offered only for weapons with a nonzero upgradeSpeedCrack.
    /// </summary>
    public void CrackUpgradeSpeed()
    {
        if (selectedWeapon != null && CoinManager.Instance.Cracks >= selectedWeapon.upgradeSpeedCrack && selectedWeapon.speedLevel < Weapon.MAX_SPEED_LEVEL)
        {
            CoinManager.Instance.RemoveCracks(selectedWeapon.upgradeSpeedCrack);
            selectedWeapon.speedLevel++;
            speedSlider.value++;
            SaveDatabase();
            UpdateAllCoin();
        }
        else
            return;
    }

    /// <summary>
    /// A selected locked weapon is handled first. The fairy branch runs only when no locked weapon
    /// is selected. An insufficient balance leaves the item, the currencies and the save unchanged.
    /// </summary>
    public void Unlock()
    {
        if (selectedWeapon != null && !selectedWeapon.unlocked)
        {
            // A weapon with unlockCrack 0 is bought with unlockCoin, otherwise with cracks, the
            // same split GetUnlockPrice shows on the button.
            if (selectedWeapon.unlockCrack == 0)
            {
                if (CoinManager.Instance.Coins >= selectedWeapon.unlockCoin)
                {
                    CoinManager.Instance.RemoveCoins(selectedWeapon.unlockCoin);
                    selectedWeapon.unlocked = true;
                    SaveDatabase();
                    UpdateAllCoin();
                }
                else
                    return;
            }
            else
            {
                if (CoinManager.Instance.Cracks >= selectedWeapon.unlockCrack)
                {
                    CoinManager.Instance.RemoveCracks(selectedWeapon.unlockCrack);
                    selectedWeapon.unlocked = true;
                    SaveDatabase();
                    UpdateAllCoin();
                }
                else
                    return;
            }
        }
        else if (selectedFairy != null && !selectedFairy.unlocked)
        {
            // A fairy with unlockDiamond 0 costs coins, otherwise diamonds, matching
            // Fairy.GetUnlockPrice.
            if(selectedFairy.unlockDiamond == 0)
            {
                if(CoinManager.Instance.Coins >= selectedFairy.unlockCoin)
                {
                    CoinManager.Instance.RemoveCoins(selectedFairy.unlockCoin);
                    selectedFairy.unlocked = true;
                    SaveDatabase();
                    UpdateAllCoin();
                }
                else
                    return;
            }
            else
            {
                if (CoinManager.Instance.Diamons >= selectedFairy.unlockDiamond)
                {
                    CoinManager.Instance.RemoveDiamons(selectedFairy.unlockDiamond);
                    selectedFairy.unlocked = true;
                    SaveDatabase();
                    UpdateAllCoin();
                }
                else
                    return;
            }
        }
    }

    /// <summary>
    /// Toggles the two store roots so only one is visible, and refreshes the balances shown.
    /// </summary>
    public void ShowWeaponStore()
    {
        weaponStore.SetActive(true);
        fairyStore.SetActive(false);
        UpdateAllCoin();
    }

    public void ShowFairyStore()
    {
        weaponStore.SetActive(false);
        fairyStore.SetActive(true);
        UpdateAllCoin();
    }

    public void ShowWeaponInformation(int id)
    {
        // Both selections are cleared first, so an unknown id leaves nothing selected and the
        // panels as they were.
        selectedWeapon = null;
        selectedFairy = null;
        foreach (var item in weaponDatabase.weaponList)
        {
            if (item.id == id)
            {
                // No break, so if several entries share the id the last match is kept.
                selectedWeapon = item;
            }
        }

        if (selectedWeapon != null)
        {
            itemImage.sprite = selectedWeapon.storeImage;
            // Locked weapons show the unlock panel with the price on the button and an empty info
            // text. Unlocked ones show the upgrade panel, with sliders loaded from the stored
            // levels.
            if (!selectedWeapon.unlocked)
            {
                unlockBtn.GetComponentInChildren<Text>().text = selectedWeapon.GetUnlockPrice();
                unlockInfoPanel.SetActive(true);
                upgradePanel.SetActive(false);
                unlockBtn.interactable = true;
                informationTxt.text = string.Empty;
            }
            else
            {
                unlockInfoPanel.SetActive(false);
                upgradePanel.SetActive(true);
                unlockBtn.interactable = false;
                powerSlider.value = selectedWeapon.powerLevel;
                speedSlider.value = selectedWeapon.speedLevel;
                damageLevelTxt.text = selectedWeapon.GetPowerInfo();
                bulletSpeedLevelTxt.text = selectedWeapon.GetSpeedInfo();
                ShowUpgradeButton();
            }
        }
    }

    public void ShowFairyInformation(int id)
    {
        selectedWeapon = null;
        selectedFairy = null;
        foreach (var item in fairyDatabase.fairyList)
        {
            if (item.id == id)
            {
                selectedFairy = item;
            }
        }

        if (selectedFairy != null)
        {
            itemImage.sprite = selectedFairy.storeImage;
            // Fairies have no upgrade panel, so the unlock panel is always shown; only the
            // button's interactable state reflects the unlock flag.
            unlockInfoPanel.SetActive(true);
            upgradePanel.SetActive(false);
            informationTxt.text = selectedFairy.description;
            unlockBtn.GetComponentInChildren<Text>().text = selectedFairy.GetUnlockPrice();
            if (!selectedFairy.unlocked)
            {
                unlockBtn.interactable = true;
            }
            else
            {
                unlockBtn.interactable = false;
            }
        }
    }

    private void ShowUpgradeButton()
    {
        // Each stat is priced either in cracks or in coins and diamonds. A nonzero crack price
        // shows the single crack button and hides the coin and diamond panel; zero does the
        // reverse. Power and speed are decided separately.
        if (selectedWeapon != null)
        {
            if (selectedWeapon.upgradePowerCrack != 0)
            {
                upgradePowerButtonPanel.SetActive(false);
                crackUpgradePowerBtn.SetActive(true);
            }
            else
            {
                upgradePowerButtonPanel.SetActive(true);
                crackUpgradePowerBtn.SetActive(false);
            }

            if (selectedWeapon.upgradeSpeedCrack != 0)
            {
                upgradeSpeedButtonPanel.SetActive(false);
                crackUpgradeSpeedBtn.SetActive(true);
            }
            else
            {
                upgradeSpeedButtonPanel.SetActive(true);
                crackUpgradeSpeedBtn.SetActive(false);
            }
        }
    }
    #endregion
}


/// <summary>
/// Serializable store record for one weapon; JsonUtility saves its public fields, including the
/// levels and unlocked flag that purchases change.
/// </summary>
[System.Serializable]
public class Weapon
{
    public int id;
    public int delayTime;
    /// <summary>
    /// Level caps enforced by the upgrade methods; being const, they are not part of the saved
    /// JSON.
    /// </summary>
    public const int MAX_POWER_LEVEL = 20;
    public const int MAX_SPEED_LEVEL = 10;
    [Header("Weapon Power Info")]
    public float basePower;
    public int powerLevel;
    public int upgradePowerCoin;
    public int upgradePowerDiamond;
    public int upgradePowerCrack;
    [Header("Bullet Speed Info")]
    public float baseSpeed;
    public int speedLevel;
    public int upgradeSpeedCoin;
    public int upgradeSpeedDiamond;
    public int upgradeSpeedCrack;
    [Header("Unlock Info")]
    public int unlockCoin;
    public int unlockCrack;
    public int unlockDiamond;
    public bool unlocked;
    [Header("Image")]
    public Sprite storeImage;
    public Sprite ingameImage;

    /// <summary>
    /// Adds 1% of basePower per power level for ids below 9 and 1.5% from id 9. For example,
    /// basePower 100 at level 10 gives 100 + 10*0.01*100 = 110, or 115 for id 9 and above.
    /// </summary>
    public float GetTrueDamage()
    {
        if (id < 9)
            return basePower + powerLevel * 0.01f * basePower;
        else return basePower + powerLevel * 0.015f * basePower;
    }

    /// <summary>
    /// Same scheme for speed: 0.5% per level below id 9 and 1% from id 9. For example, baseSpeed 20
    /// at level 10 gives 21, or 22 for id 9 and above.
    /// </summary>
    public float GetTrueBulletSpeed()
    {
        if(id < 9)
            return baseSpeed + speedLevel * 0.005f * baseSpeed;
        else
            return baseSpeed + speedLevel * 0.01f * baseSpeed;
    }

    public int GetBulletCost()
    {
        // Reports unlockDiamond as the cost.
        return unlockDiamond;
    }

    /// <summary>
    /// Names one currency only: coins when unlockCrack is 0, otherwise cracks.
    /// </summary>
    public string GetUnlockPrice()
    {
        StringBuilder stb = new StringBuilder();
        if(unlockCrack == 0)
        {
            stb.Append("Coin: " + unlockCoin);
            return stb.ToString();
        }
        else
        {
            stb.Append("Crack: " + unlockCrack);
            return stb.ToString();
        }
    }

    /// <summary>
    /// Builds tab-indented lines: coin and diamond prices when upgradePowerCrack is 0, otherwise
    /// only the crack price. This is the same split ShowUpgradeButton uses for the buttons.
    /// </summary>
    public string GetPowerInfo()
    {
        StringBuilder stb = new StringBuilder();
        if (upgradePowerCrack == 0)
        {
            stb.AppendLine("\tCoin: " + upgradePowerCoin);
            stb.AppendLine("\tDiamond: " + upgradePowerDiamond);
            return stb.ToString();
        }
        else
        {
            stb.AppendLine("\tCrack: " + upgradePowerCrack);
            return stb.ToString();
        }
    }

    /// <summary>
    /// Speed counterpart of GetPowerInfo, keyed on upgradeSpeedCrack.
    /// </summary>
    public string GetSpeedInfo()
    {
        StringBuilder stb = new StringBuilder();
        if (upgradeSpeedCrack == 0)
        {
            stb.AppendLine("\tGold: " + upgradeSpeedCoin);
            stb.AppendLine("\tDiamond: " + upgradeSpeedDiamond);
            return stb.ToString();
        }
        else
        {
            stb.AppendLine("\tCrack: " + upgradeSpeedCrack);
            return stb.ToString();
        }
    }
}

/// <summary>
/// Wrapper object so the list can go through JsonUtility, which serializes objects rather than bare
/// top-level lists.
/// </summary>
[System.Serializable]
public class WeaponList
{
    public List<Weapon> weaponList = new List<Weapon>();
}

/// <summary>
/// Serializable store record for one fairy; unlockDiamond decides whether it is priced in coins or
/// diamonds.
/// </summary>
[System.Serializable]
public class Fairy
{
    public int id;
    public string name;
    public string description;
    public PowerState status;
    [Header("Unlock Info")]
    public int unlockCoin;
    public int unlockDiamond;
    public bool unlocked;
    [Header("Image")]
    public Sprite storeImage;
    public Sprite ingameImage;

    /// <summary>
    /// Coins when unlockDiamond is 0, otherwise diamonds, matching the fairy branch of Unlock.
    /// </summary>
    public string GetUnlockPrice()
    {
        StringBuilder stb = new StringBuilder();
        if (unlockDiamond == 0)
        {
            stb.Append("Coin: " + unlockCoin);
            return stb.ToString();
        }
        else
        {
            stb.Append("Diamond: " + unlockDiamond);
            return stb.ToString();
        }
    }
}

[System.Serializable]
public class FairyList
{
    public List<Fairy> fairyList = new List<Fairy>();
}
