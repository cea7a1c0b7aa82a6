/*
 * Drives one weapon entry in the store list. LoadData fills labels and progress values from a
 * WeaponItem. It then shows either the upgrade and status bars for an unlocked weapon, or buy
 * buttons whose click listeners make the purchase. Each purchase rereads the whole weapon list
 * from PlayerPrefs under KEY.KEY_WEAPON_STORE. It requires enough currency and an unlocked
 * previous item, then marks this item unlocked, saves the list, charges CoinManager and asks
 * FishManager to reload store data. Start reads itemID and unlockState, so its sprite and tint are
 * right only if LoadData ran first.
 */
using Unicorn;
using UnityEngine;
using UnityEngine.UI;

public class WeaponItemController : MonoBehaviour
{
    [HideInInspector]
    public int itemID;
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Text name;
    /// <summary>
    /// Copied from the WeaponItem in LoadData; picks the unlocked or buy layout and the icon tint
    /// in Start.
    /// </summary>
    private bool unlockState;
    /// <summary>
    /// Cast from the stored int; decides which buy buttons a locked item gets.
    /// </summary>
    private CollectType collectType;

    [Header("Item icon references")]
    public Sprite[] listWeaponItems;

    [Header("Power Properties")]
    [SerializeField] private Image powerSlider;
    [SerializeField] private Text powerTXT;
    /// <summary>
    /// Current power upgrade progress, divided by maxPower in UpdateStatusBar; a maxPower of 0
    /// makes that division non-finite.
    /// </summary>
    private float powerValue;
    private float maxPower;

    [Header("Speed Properties")]
    [SerializeField] private Image speedSlider;
    [SerializeField] private Text speedTXT;
    /// <summary>
    /// Speed progress and its maximum, used the same way as the power pair.
    /// </summary>
    private float speedValue;
    private float maxSpeed;

    [Header("Value Content")]
    [SerializeField] private GameObject valueBar;
    [SerializeField] private GameObject byBoughtWay;
    [SerializeField] private GameObject byCrackWay;

    [Header("Status Content")]
    [SerializeField] private GameObject statusBar;

    [Header("Value properties")]
    [SerializeField] private Text goldValue;
    [SerializeField] private Text diamondValue;
    [SerializeField] private Text crackValue;
    [SerializeField] private Text txtBtnUpgrade;
    [SerializeField] private Text txtBtnBuyGold;
    [SerializeField] private Text txtBtnBuyDiamond;
    [SerializeField] private Text txtBtnBuyCrack;
    [SerializeField] private Text txtCrackRequire;
    [SerializeField] private Text txtGoldLabel;
    [SerializeField] private Text txtDiamondLabel;

    [Header("Button Elements")]
    [SerializeField] private GameObject coinBtn;
    [SerializeField] private GameObject diamondBtn;
    [SerializeField] private GameObject upgradeBtn;
    [SerializeField] private GameObject crackBtn;

    /// <summary>
    /// Holds the last list read by a purchase listener; each click rereads it so it includes
    /// purchases made through other items.
    /// </summary>
    private ListWeaponData listWeaponData;

    private void Start()
    {
        // The sprite is picked by position, so listWeaponItems must have an entry at every itemID
        // used.
        icon.sprite = listWeaponItems[itemID];
        if (unlockState)
        {
            icon.color = new Color(1f, 1f, 1f, 1);
        }
        else
        {
            // Dark grey tint marks a locked weapon; the purchase listeners restore white once it
            // is bought.
            icon.color = new Color(0.27f, 0.27f, 0.27f, 1);
        }
    }

    //Loading Weapon Item Data
    public void LoadData(WeaponItem weaponData)
    {
        itemID = weaponData.itemID;
        // Display name is the localized gun label plus a one-based number; itemID 0 shows as 1.
        name.text = TextManager.instance.storeNamGun + (weaponData.itemID + 1);
        unlockState = weaponData.unlockState;
        collectType = (CollectType)weaponData.collectType;
        powerValue = weaponData.powerUpgradeProcess;
        maxPower = weaponData.maxPowerUpgradeProcess;
        speedValue = weaponData.speedUpgradeProcess;
        maxSpeed = weaponData.maxSpeedUpgradeProcess;

        // Price texts come from the passed weaponData; the click handlers instead compare against
        // the list read from PlayerPrefs at click time.
        goldValue.text = weaponData.goldValue.ToString();
        diamondValue.text = weaponData.diamondValue.ToString();
        crackValue.text = weaponData.crackValue.ToString();
        txtBtnUpgrade.text = TextManager.instance.storeUpgrade;
        txtBtnBuyDiamond.text = TextManager.instance.storeGoldBuy;
        txtBtnBuyGold.text = TextManager.instance.storeGoldBuy;
        txtBtnBuyCrack.text = TextManager.instance.storeGoldBuy;
        txtCrackRequire.text = TextManager.instance.storeCrackRequire;
        txtGoldLabel.text = TextManager.instance.nameGold;
        txtDiamondLabel.text = TextManager.instance.nameDiamond;

        // Unlocked items skip all buy-button setup and go straight to the upgrade and status
        // layout.
        if (unlockState)
        {
            UpdateWeaponUnlockedUI();

        }
        else
        {
            // ByBought offers coin and diamond buttons, ByCrack a single crack button, and any
            // other value takes the default case.
            switch (collectType)
            {
                case CollectType.ByBought:
                    byBoughtWay.SetActive(true);
                    byCrackWay.SetActive(false);
                    coinBtn.SetActive(true);
                    // Coin purchase: reads the saved list at click time, so the price and
                    // prerequisite reflect the current saved state rather than the data passed to
                    // LoadData.
                    coinBtn.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        //Get current weapons data
                        string weaponListData = PlayerPrefs.GetString(KEY.KEY_WEAPON_STORE);
                        listWeaponData = JsonUtility.FromJson<ListWeaponData>(weaponListData);

                        // Balance is checked before the prerequisite, so a player short of coins
                        // sees the not-enough message even when the previous weapon is still
                        // locked.
                        if (CoinManager.Instance.Coins >= listWeaponData.listWeaponItem[itemID].goldValue)
                        {
                            // Weapons unlock in order: the entry just before this one must already
                            // be unlocked.
                            if (listWeaponData.listWeaponItem[itemID - 1].unlockState == true)
                            {

                                //Turn on new weapon unlock state
                                listWeaponData.listWeaponItem[itemID].unlockState = true;
                                // Saves the updated list under the same key so the next listener
                                // read, from any item, sees this weapon unlocked.
                                weaponListData = JsonUtility.ToJson(listWeaponData);
                                PlayerPrefs.SetString(KEY.KEY_WEAPON_STORE, weaponListData);

                                //Minus coin
                                CoinManager.Instance.RemoveCoins(listWeaponData.listWeaponItem[itemID].goldValue);
                                // Balances change in CoinManager first; this refreshes the
                                // displayed values afterwards.
                                UIManager.Instance.UpdateCoin();

                                //Change color
                                icon.color = new Color(1f, 1f, 1f, 1);

                                //Refresh bullet data
                                FishManager.Instance.ReadStoreData();

                                //Update UI
                                UpdateWeaponUnlockedUI();

                            }
                            else
                            {
                                // Prerequisite missing: builds a single button whose click hides
                                // the popup, with label and message chosen in Vietnamese or
                                // English by the current language.
                                ButtonOption okButton = new ButtonOption();

                                if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                                {
                                    okButton.ButtonName = "Đóng";
                                }
                                else
                                {
                                    okButton.ButtonName = "OK";
                                }

                                okButton.ButtonOnClick = () =>
                                {
                                    PopupManager.Instance.HidePopup();
                                };

                                if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                                {
                                    // The message names the previous weapon using its name from
                                    // the saved list.
                                    PopupManager.Instance.MessageBox("Thông báo", "Bạn phải mở khóa " + listWeaponData.listWeaponItem[itemID - 1].name + " trước", new ButtonOption[] { okButton });
                                }
                                else
                                {
                                    PopupManager.Instance.MessageBox("Announcement", "You need to unlock " + listWeaponData.listWeaponItem[itemID - 1].name + " first", new ButtonOption[] { okButton });
                                }
                            }
                        }
                        else
                        {
                            // Not enough coins: same one-button popup pattern, with an
                            // insufficient-gold message.
                            ButtonOption okButton = new ButtonOption();

                            if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                            {
                                okButton.ButtonName = "Đóng";
                            }
                            else
                            {
                                okButton.ButtonName = "OK";
                            }

                            okButton.ButtonOnClick = () =>
                            {
                                PopupManager.Instance.HidePopup();
                            };

                            if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                            {
                                PopupManager.Instance.MessageBox("Thông báo", "Bạn không đủ vàng để mua!", new ButtonOption[] { okButton });
                            }
                            else
                            {
                                PopupManager.Instance.MessageBox("Announcement", "You don't have enough gold to buy!", new ButtonOption[] { okButton });
                            }
                        }
                    });

                    // Diamond purchase mirrors the coin listener, comparing and removing
                    // diamondValue instead of goldValue.
                    diamondBtn.SetActive(true);
                    diamondBtn.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        //Get current weapons data
                        string weaponListData = PlayerPrefs.GetString(KEY.KEY_WEAPON_STORE);
                        listWeaponData = JsonUtility.FromJson<ListWeaponData>(weaponListData);

                        // The check is >=, so an exact balance is enough: a price of 50 passes
                        // with exactly 50 diamonds, leaving 0.
                        if (CoinManager.Instance.Diamons >= listWeaponData.listWeaponItem[itemID].diamondValue)
                        {
                            // Same ordering rule as the coin path: the item before this one must
                            // be unlocked.
                            if (listWeaponData.listWeaponItem[itemID - 1].unlockState == true)
                            {
                                //Turn on new weapon unlock state
                                listWeaponData.listWeaponItem[itemID].unlockState = true;
                                weaponListData = JsonUtility.ToJson(listWeaponData);
                                // Saving before charging keeps the unlock and the charge in one
                                // click handler, with no check in between.
                                PlayerPrefs.SetString(KEY.KEY_WEAPON_STORE, weaponListData);

                                //Minus diamond
                                CoinManager.Instance.RemoveDiamons(listWeaponData.listWeaponItem[itemID].diamondValue);
                                UIManager.Instance.UpdateCoin();

                                //Change color
                                icon.color = new Color(1f, 1f, 1f, 1);

                                //Refresh bullet data
                                FishManager.Instance.ReadStoreData();

                                //Update UI
                                UpdateWeaponUnlockedUI();

                            }
                            else
                            {
                                // Prerequisite popup for the diamond path, worded by the current
                                // language.
                                ButtonOption okButton = new ButtonOption();

                                if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                                {
                                    okButton.ButtonName = "Đóng";
                                }
                                else
                                {
                                    okButton.ButtonName = "OK";
                                }

                                okButton.ButtonOnClick = () =>
                                {
                                    PopupManager.Instance.HidePopup();
                                };

                                if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                                {
                                    PopupManager.Instance.MessageBox("Thông báo", "Bạn phải mở khóa " + listWeaponData.listWeaponItem[itemID - 1].name + " trước", new ButtonOption[] { okButton });
                                }
                                else
                                {
                                    PopupManager.Instance.MessageBox("Announcement", "You need to unlock " + listWeaponData.listWeaponItem[itemID - 1].name + " first", new ButtonOption[] { okButton });
                                }
                            }
                        }
                        else
                        {
                            // Not enough diamonds: the same one-button popup with a
                            // diamond-specific message.
                            ButtonOption okButton = new ButtonOption();

                            if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                            {
                                okButton.ButtonName = "Đóng";
                            }
                            else
                            {
                                okButton.ButtonName = "OK";
                            }

                            okButton.ButtonOnClick = () =>
                            {
                                PopupManager.Instance.HidePopup();
                            };

                            if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                            {
                                PopupManager.Instance.MessageBox("Thông báo", "Bạn không đủ kim cương để mua!", new ButtonOption[] { okButton });
                            }
                            else
                            {
                                PopupManager.Instance.MessageBox("Announcement", "You don't have enough diamond to buy!", new ButtonOption[] { okButton });
                            }
                        }
                    });

                    // Bought-type items never show the crack button.
                    crackBtn.SetActive(false);
                    break;

                // ByCrack swaps the price display to byCrackWay and exposes only the crack button.
                case CollectType.ByCrack:
                    byBoughtWay.SetActive(false);
                    byCrackWay.SetActive(true);
                    coinBtn.SetActive(false);
                    diamondBtn.SetActive(false);
                    crackBtn.SetActive(true);
                    // Crack purchase: same read, check, save, charge and refresh sequence, using
                    // crackValue and the crack balance.
                    crackBtn.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        //Get current weapons data
                        string weaponListData = PlayerPrefs.GetString(KEY.KEY_WEAPON_STORE);
                        listWeaponData = JsonUtility.FromJson<ListWeaponData>(weaponListData);

                        // A crackValue of 0 always passes this check, since any balance is at
                        // least 0.
                        if (CoinManager.Instance.Cracks >= listWeaponData.listWeaponItem[itemID].crackValue)
                        {
                            // Prerequisite on the previous item, as in the other two purchase
                            // paths.
                            if (listWeaponData.listWeaponItem[itemID - 1].unlockState == true)
                            {
                                //Turn on new weapon unlock state
                                listWeaponData.listWeaponItem[itemID].unlockState = true;
                                weaponListData = JsonUtility.ToJson(listWeaponData);
                                // Stores the list with this item unlocked before removing the
                                // cracks.
                                PlayerPrefs.SetString(KEY.KEY_WEAPON_STORE, weaponListData);

                                //Minus cracks
                                CoinManager.Instance.RemoveCracks(listWeaponData.listWeaponItem[itemID].crackValue);
                                // Refreshes the shown balances after RemoveCracks.
                                UIManager.Instance.UpdateCoin();

                                //Change color
                                icon.color = new Color(1f, 1f, 1f, 1);

                                //Refresh bullet data
                                FishManager.Instance.ReadStoreData();

                                //Update UI
                                UpdateWeaponUnlockedUI();

                            }
                            else
                            {
                                // Prerequisite popup for the crack path, worded by the current
                                // language.
                                ButtonOption okButton = new ButtonOption();

                                if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                                {
                                    okButton.ButtonName = "Đóng";
                                }
                                else
                                {
                                    okButton.ButtonName = "Cancel";
                                }

                                okButton.ButtonOnClick = () =>
                                {
                                    PopupManager.Instance.HidePopup();
                                };

                                if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                                {
                                    PopupManager.Instance.MessageBox("Thông báo", "Bạn phải mở khóa " + listWeaponData.listWeaponItem[itemID - 1].name + " trước", new ButtonOption[] { okButton });
                                }
                                else
                                {
                                    PopupManager.Instance.MessageBox("Announcement", "You need to unlock " + listWeaponData.listWeaponItem[itemID - 1].name + " first", new ButtonOption[] { okButton });
                                }
                            }
                        }
                        else
                        {
                            // Not enough cracks: one-button popup with a crack-specific message.
                            ButtonOption okButton = new ButtonOption();

                            if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                            {
                                okButton.ButtonName = "Đóng";
                            }
                            else
                            {
                                okButton.ButtonName = "Cancel";
                            }

                            okButton.ButtonOnClick = () =>
                            {
                                PopupManager.Instance.HidePopup();
                            };

                            if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
                            {
                                PopupManager.Instance.MessageBox("Thông báo", "Bạn không đủ mảnh hồn boss để mua!", new ButtonOption[] { okButton });
                            }
                            else
                            {
                                PopupManager.Instance.MessageBox("Announcement", "You don't have enough crack to buy!", new ButtonOption[] { okButton });
                            }
                        }
                    });
                    break;

                default:
                    // Other collect types show coin and diamond buttons, but this method attaches
                    // no click handler to them.
                    coinBtn.SetActive(true);
                    diamondBtn.SetActive(true);
                    crackBtn.SetActive(false);
                    break;
            }

            // Every locked item, whatever its collect type, hides upgrade and status and shows the
            // price bar; UpdateWeaponUnlockedUI does the opposite.
            upgradeBtn.SetActive(false);
            statusBar.SetActive(false);

            valueBar.SetActive(true);
        }
    }

    //Update status bar with value
    public void UpdateStatusBar()
    {
        // Fill is the fraction of progress: powerValue 5 of maxPower 20 gives 0.25 and the text
        // 5/20.
        powerSlider.fillAmount = powerValue / maxPower;
        powerTXT.text = powerValue + "/" + maxPower;
        // Speed bar uses the same ratio with speedValue and maxSpeed.
        speedSlider.fillAmount = speedValue / maxSpeed;
        speedTXT.text = speedValue + "/" + maxSpeed;
    }

    //Play button SFX
    public void ListenButtonSFX()
    {
        // Plays SoundManager's button clip through its PlaySound call.
        SoundManager.Instance.PlaySound(SoundManager.Instance.button, true, 1);
    }

    //Open upgrade popup
    public void PressUpgrade()
    {
        // Opens the upgrade popup, passing this item's itemID as the popup argument.
        PopupManager.Instance.ShowPopup(PopupType.Upgrade, itemID);
    }

    //Update UI for an weapon is unlocked
    private void UpdateWeaponUnlockedUI()
    {
        // Hides all buy buttons, shows upgrade and status, and redraws the bars from the values
        // LoadData stored. Called from LoadData for unlocked items and after each successful
        // purchase.
        coinBtn.SetActive(false);
        diamondBtn.SetActive(false);
        crackBtn.SetActive(false);
        upgradeBtn.SetActive(true);

        statusBar.SetActive(true);
        valueBar.SetActive(false);

        UpdateStatusBar();
    }
}
