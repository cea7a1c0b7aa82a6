/*
 * Runs the main menu and the in-game HUD. It switches between the start and in-game panels, opens
 * popups through PopupManager, and drives the map, power and boss-health fill bars. Game flow
 * arrives through GameManager.GameStateChanged: Playing shows the HUD, and GameOver hides both
 * panels one second later. Fairy power is a cycle: IncreasePowerValue fills powerValueImg;
 * CallActivePower marks the fairy in use as spent and spawns it; DelayPower and DecreasePower then
 * drain the bar each second and despawn the fairy. Gun selection walks FishManager.listWeapon,
 * skips locked entries, and keeps the sprites and PlayerController speed matched to currentGun.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Unicorn;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TimeCounter
{
    public int hour;
    public int minute;
    public int second;
}

public class UIManager : ManualSingletonMono<UIManager>
{
    public AdmobManager admobManager;
    [Header("Object References")]
    public GameObject mainCanvas;
    public Button btnBossProcess;
    public Button backBtn;
    [Header("In-App Purchase Store")]
    public GameObject inAppPurchaseUI;
    public GameObject inAppPnl;
    [Header("InGameUI")]
    //gun image
    public Image gunImg;
    public Image numGunImg;

    //ui references
    public GameObject startUI;
    public GameObject ingameUI;

    public Image mapValueImg;
    public Image powerValueImg;
    public Text coinTxt;
    public Text diamonTxt;
    public Text crackTxt;

    public GameObject bossStage;
    public Slider LoadBossSlider;

    public GameObject bossController;
    public GameObject rewardGiftUI;
    public GameObject activeFairy;
    public GameObject activeFairyCircle;
    public Slider healthBoss;
    public Text healBossTxt;
    public Button activateFairy;
    public Button fairySelectBtn;
    public Text countDownTxt;

    [Header("HealtBoss")]
    public GameObject healBossBar;
    public Image imgHealBoss;
    public Text txtHealBoss;

    public Text txtTest;

    public float timeDelayBossAppear;
    public float timeDelay;
    /// <summary>
    /// Seconds a fairy's power lasts. DecreasePower also divides by it to get the per-second drain.
    /// </summary>
    public float timeActivePower;

    /// <summary>
    /// Set while the video-reward prompt is open. Each of that prompt's buttons clears it again.
    /// </summary>
    public bool isPaused;
    public bool isPowerActived, fisrtTimeFairy;
    public bool isBossActived;
    public bool isBacked;
    private bool isPowerDecrease;

    private bool isOnline;

    public float valueMapExp;

    private bool checkGun;

    public GameObject blackPanel;
    /// <summary>
    /// Parent recorded by SetParentObj before an object is moved under blackPanel.
    /// </summary>
    public Transform oldParent;

    [Header("Post Controller")]
    string fairyDataJson;

    private float mapValue;
    private List<int> idList;
    private GameObject fairyObj;

    /// <summary>
    /// Shared by every prompt method. Each new dialog overwrites the buttons of the previous one.
    /// </summary>
    ButtonOption btnOk;
    ButtonOption btnCancel;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static event from calling a
    /// disabled or destroyed manager.
    /// </summary>
    private void OnEnable()
    {
        GameManager.GameStateChanged += GameManager_GameStateChanged;
    }

    private void OnDisable()
    {
        GameManager.GameStateChanged -= GameManager_GameStateChanged;
    }

    void Start()
    {
        // The factory is initialized first. Reset then hides every panel before ShowStartUI
        // reveals the start screen. The fairy button and gun sprites are restored from PlayerPrefs
        // and FishManager state. currentFairyInUse defaults to -1 when no fairy key is saved, and
        // CallActivePower treats -1 as "no fairy".
        FactoryController.Instance.Initilization();
        countDownTxt.transform.parent.gameObject.SetActive(false);
        Reset();
        ShowStartUI();
        CheckLastTimePlayFairyInUse();
        ShowCurrentGun();
        UpdateCoin();
        FishManager.Instance.currentFairyInUse = PlayerPrefs.GetInt(KEY.KEY_FAIRYINUSE, -1);
    }

    /// <summary>
    /// With isOldPos false, blackPanel moves under the object's current parent and the object
    /// becomes blackPanel's child, so it stays at the same hierarchy level but inside the panel.
    /// The true branch does nothing.
    /// </summary>
    public void SetParentObj(GameObject obj, bool isOldPos = false)
    {
        if (isOldPos)
        {
        }
        else
        {
            oldParent = obj.transform.parent;

            blackPanel.transform.SetParent(oldParent);

            obj.transform.SetParent(blackPanel.transform);
        }
    }

    public void CheckLastTimePlayFairyInUse()
    {

        fisrtTimeFairy = true;

        // Runs only when a fairy index is saved. That index selects both the sprite and the entry
        // in the stored fairy list, so it must be in range for both lists.
        if (PlayerPrefs.HasKey(KEY.KEY_FAIRYINUSE))
        {
            //tìm sprite của fairy và hiển thị
            activateFairy.gameObject.GetComponent<Image>().sprite = SpriteManager.Instance.listFairyInGame[PlayerPrefs.GetInt(KEY.KEY_FAIRYINUSE)];

            fairyDataJson = PlayerPrefs.GetString(STOREDATA.FAIRYLIST);
            List<FairyItem> temp = JsonUtility.FromJson<ListFairyData>(fairyDataJson).listFairyItem;

            // A ready fairy gets a full-colour, enabled button and a full power bar. Otherwise the
            // button is greyed to 0.27, disabled, and the bar is emptied.
            if (temp[PlayerPrefs.GetInt(KEY.KEY_FAIRYINUSE)].readyStatus)
            {
                activateFairy.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                activateFairy.gameObject.GetComponent<Button>().enabled = true;

                powerValueImg.fillAmount = 1;
            }
            else
            {
                activateFairy.gameObject.GetComponent<Image>().color = new Color(0.27f, 0.27f, 0.27f, 1);
                activateFairy.gameObject.GetComponent<Button>().enabled = false;

                powerValueImg.fillAmount = 0;
            }
        }
    }

    public void UpdateCoin()
    {
        coinTxt.text = Unicorn.CoinManager.Instance.Coins.ToString();
        crackTxt.text = Unicorn.CoinManager.Instance.Cracks.ToString();
        diamonTxt.text = Unicorn.CoinManager.Instance.Diamons.ToString();
    }

    public void PressChargingGold()
    {
        PopupManager.Instance.ShowPopup(PopupType.Charge);
    }

    public void PressBossInfo()
    {
        PopupManager.Instance.ShowPopup(PopupType.IntroduceBOSS);
    }

    public void PressFairyInfo()
    {
        PopupManager.Instance.ShowPopup(PopupType.IntroduceFairy);
    }

    public void RateApp()
    {
        // Both language branches build the same pair of buttons; only the captions and the message
        // differ. MessageBox takes the cancel option before the OK option.
        btnOk = new ButtonOption();
        if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
        {
            btnOk.ButtonName = "Muốn";
            btnOk.ButtonOnClick = () => {
                PopupManager.Instance.HidePopup();
                Application.OpenURL("market://details?id=YOUR_APP_ID");
            };

            btnCancel = new ButtonOption();
            btnCancel.ButtonName = "Không";
            btnCancel.ButtonOnClick = () =>
            {
                PopupManager.Instance.HidePopup();
            };

            PopupManager.Instance.MessageBox("Thông Báo", "Bạn có chắc chắn muốn rate app không?", btnCancel, btnOk);
        }
        else
        {
            btnOk.ButtonName = "Yes";
            btnOk.ButtonOnClick = () => {
                PopupManager.Instance.HidePopup();
                Application.OpenURL("market://details?id=YOUR_APP_ID");
            };

            btnCancel = new ButtonOption();
            btnCancel.ButtonName = "No";
            btnCancel.ButtonOnClick = () =>
            {
                PopupManager.Instance.HidePopup();
            };

            PopupManager.Instance.MessageBox("Annoucement", "Do you want to rate this app?", btnCancel, btnOk);
        }
    }

    public void PressSpinLucky()
    {
        PopupManager.Instance.ShowPopup(PopupType.DailySpin);
    }

    public void TestLuckySpin()
    {
        PopupManager.Instance.ShowPopup(PopupType.LuckySpin);
    }

    public void PressFairySelect()
    {
        PopupManager.Instance.ShowPopup(PopupType.FairySelect);

        TutorialManager.instance.imgFairy.SetActive(false);
        TutorialManager.instance.imgArrow.SetActive(false);
    }

    public void PressVideoReward()
    {
        //check internet connection
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            isOnline = true;
        }
        else
        {
            isOnline = false;
        }
        // The pause lasts until the player answers, because every button closure below sets
        // isPaused back to false. Online, OK also shows the reward ad; offline, there is a single
        // dismiss button.
        isPaused = true;

        if (isOnline)
        {
            btnOk = new ButtonOption();
            btnOk.ButtonName = TextManager.instance.btnOk;
            btnOk.ButtonOnClick = () => {
                PopupManager.Instance.HidePopup();
                admobManager.ShowRewardBasedAd();
                isPaused = false;
            };

            btnCancel = new ButtonOption();
            btnCancel.ButtonName = TextManager.instance.btnCancel;
            btnCancel.ButtonOnClick = () =>
            {
                PopupManager.Instance.HidePopup();
                isPaused = false;
            };

            PopupManager.Instance.MessageBox(TextManager.instance.videoRewardMessage, TextManager.instance.videoRewardAlert, btnCancel, btnOk);

        }
        else
        {
            btnOk = new ButtonOption();
            btnOk.ButtonName = TextManager.instance.btnDone;
            btnOk.ButtonOnClick = () => {
                PopupManager.Instance.HidePopup();
                isPaused = false;
            };

            PopupManager.Instance.MessageBox(TextManager.instance.videoRewardMessage, TextManager.instance.videoRewardOffline, btnOk);
        }

    }

    public void PressSetting()
    {
        PopupManager.Instance.ShowPopup(PopupType.Setting);
    }

    public void PressRecharge()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.button, true, 1);
        // The recharge popup opens only when GameConfig enables it. Otherwise a one-button notice
        // is shown.
        if (GameConfig.Instance.isActiveRecharge)
        {
            PopupManager.Instance.ShowPopup(PopupType.Recharge);
        }
        else
        {
            ButtonOption btnOk = new ButtonOption();
            btnOk.ButtonName = TextManager.instance.btnDone;
            btnOk.ButtonOnClick = () =>
            {
                PopupManager.Instance.HidePopup();
            };

            PopupManager.Instance.MessageBox(TextManager.instance.videoRewardMessage, "Tính năng đang xây dựng", btnOk);
        }
    }

    public void PressBackToMenu()
    {
        //create message before go back
        WebService.instance.SaveAllMyValue();
        btnOk = new ButtonOption();
        btnOk.ButtonName = TextManager.instance.btnOk;
        btnOk.ButtonOnClick = () => {
            PopupManager.Instance.HidePopup();
            BackStartUI();
            // Records whether a BOSS-tagged object still exists when leaving. Cancelling resets
            // the flag to false.
            isBacked = GameObject.FindGameObjectWithTag(Tags.BOSS) != null;
            isPowerActived = false;
            activeFairy.SetActive(false);
        };

        btnCancel = new ButtonOption();
        btnCancel.ButtonName = TextManager.instance.btnCancel;
        btnCancel.ButtonOnClick = () =>
        {
            PopupManager.Instance.HidePopup();
            isBacked = false;
        };

        if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
        {
            PopupManager.Instance.MessageBox(TextManager.instance.videoRewardMessage, "Bạn muốn quay lại màn hình chính?", btnCancel, btnOk);
        }
        else
        {
            PopupManager.Instance.MessageBox(TextManager.instance.videoRewardMessage, "Do you want to back main game?", btnCancel, btnOk);
        }
       
    }

    public void PressExitGame()
    {
        // Saving happens before the question. Confirming quits without hiding the popup.
        WebService.instance.SaveAllMyValue();
        btnOk = new ButtonOption();
        btnOk.ButtonName = TextManager.instance.btnOk;
        btnOk.ButtonOnClick = () => {
            Application.Quit();
        };

        btnCancel = new ButtonOption();
        btnCancel.ButtonName = TextManager.instance.btnCancel;
        btnCancel.ButtonOnClick = () =>
        {
            PopupManager.Instance.HidePopup();
        };

        PopupManager.Instance.MessageBox(TextManager.instance.videoRewardMessage, "Do you want to exit game?", btnCancel, btnOk);
    }

    public void PressUpgrade()
    {
        PopupManager.Instance.ShowPopup(PopupType.Upgrade);
    }

    public void PressQuest()
    {
        PopupManager.Instance.ShowPopup(PopupType.Task);
    }

    public void PressBoss()
    {
        // When TutorialManager.isTut is false, the boss button is put back with SetObjBack and the
        // tutorial arrow and fairy images are hidden before the BOSS popup opens.
        if (!TutorialManager.instance.isTut)
        {
            TutorialManager.instance.SetObjBack(TutorialManager.instance.btnBossInGame.transform);
            TutorialManager.instance.imgArrow.gameObject.SetActive(false);
            TutorialManager.instance.imgFairy.SetActive(false);
        }
        PopupManager.Instance.ShowPopup(PopupType.BOSS);
    }

    public void PressStore()
    {
        PopupManager.Instance.ShowPopup(PopupType.Store);
    }

    public void PressMinigame()
    {
        PopupManager.Instance.ShowPopup(PopupType.LuckySpin);
    }


    #region game

    private void GameManager_GameStateChanged(GameState newState, GameState oldState)
    {
        if (newState == GameState.Playing)
        {
            ShowGameUI();
            SoundManager.Instance.StopMusic();
            // Music is indexed by FishManager.numStage, so listSoundBg needs an entry for every
            // stage number.
            SoundManager.Instance.PlayMusic(SoundManager.Instance.listSoundBg[FishManager.Instance.numStage], true);
        }
        else if (newState == GameState.PreGameOver)
        {

        }
        else if (newState == GameState.GameOver)
        {
            // Invoke looks the method up by name and runs it after one second, so renaming
            // ShowGameOverUI would stop this call from finding it.
            Invoke("ShowGameOverUI", 1);
        }
    }

    /// <summary>
    /// Leaves only the main canvas active. Callers follow it with ShowStartUI to bring back the
    /// start panel.
    /// </summary>
    private void Reset()
    {
        mainCanvas.SetActive(true);
        startUI.SetActive(false);
        ingameUI.SetActive(false);
        bossStage.SetActive(false);
        bossController.SetActive(false);
    }

    public void StartGame()
    {
        GameManager.Instance.StartGame();
    }

    public void EndGame()
    {
        GameManager.Instance.GameOver();
    }

    public void RestartGame()
    {
        GameManager.Instance.RestartGame(0.2f);
    }

    public void ShowStartUI()
    {
        startUI.SetActive(true);
        ingameUI.SetActive(false);
    }

    public void ShowGameUI()
    {
        // During the tutorial, if the fairy step is not finished, the fairy-select step is set up
        // before the panels switch.
        if (TutorialManager.instance.isTut && !TutorialManager.instance.isTutFairy)
        {
            TutorialManager.instance.SetupFairySelect();
        }
        startUI.SetActive(false);
        ingameUI.SetActive(true);
        UpdateCoin();
    }

    public void ShowGameOverUI()
    {
        startUI.SetActive(false);
        ingameUI.SetActive(false);
    }

    public void ShowInAppPurchaseUI()
    {
        inAppPurchaseUI.SetActive(true);
    }

    public void HideInAppPurchaseUI()
    {
        inAppPurchaseUI.SetActive(false);
    }

    public void ToggleSound()
    {
        SoundManager.Instance.ToggleMute();
    }

    public void ToggleMusic()
    {
        SoundManager.Instance.ToggleMusic();
    }

    public void ButtonClickSound()
    {
        Utilities.ButtonClickSound();
    }

    public void Purchase10()
    {
    }

    public void AddGold(float gold)
    {
    }

    public void DecreaseGold(float gold)
    {
    }

    public void UpdatePowerBar(int valueOfPower)
    {
        // Image.fillAmount is clamped to 0..1, so adding an int of 1 or more fills the bar and a
        // negative value empties it.
        powerValueImg.fillAmount += valueOfPower;

    }

    public void UpdateLevel(int level)
    {
    }

    public void UpdateLevelBar(int valueOfExp)
    {
        mapValueImg.fillAmount += valueOfExp;
    }

    public void ChangeLeftGun()
    {
        // Steps currentGun down, wrapping from -1 to listWeapon.Count - 1, until it lands on an
        // unlocked weapon. This can be the starting weapon again. Example with 5 weapons,
        // currentGun 1 and weapon 0 locked: 1 → 0 (locked) → -1 wraps to 4 (unlocked), so it stops
        // at 4.
        checkGun = false;
        while (checkGun == false)
        {
            FishManager.Instance.currentGun--;
            if (FishManager.Instance.currentGun < 0)
            {
                FishManager.Instance.currentGun = FishManager.Instance.listWeapon.Count - 1;
            }

            if (FishManager.Instance.listWeapon[FishManager.Instance.currentGun].unlockState == true)
            {
                gunImg.sprite = SpriteManager.Instance.listGunInGame[FishManager.Instance.currentGun];
                checkGun = true;
            }
        }

        //setup accordingly speed for gun
        if (checkGun)
        {
            PlayerController.Instance.speed = FishManager.Instance.listWeapon[FishManager.Instance.currentGun].speedValue;

        }

        numGunImg.sprite = SpriteManager.Instance.listNumGun[FishManager.Instance.currentGun];

    }

    public void ChangeRightGun()
    {
        // Mirror of ChangeLeftGun: steps up and wraps past Count - 1 back to 0. With 5 weapons and
        // currentGun 4, the next candidate is 0.
        checkGun = false;
        while (checkGun == false)
        {
            FishManager.Instance.currentGun++;
            if (FishManager.Instance.currentGun > FishManager.Instance.listWeapon.Count - 1)
            {
                FishManager.Instance.currentGun = 0;
            }

            if (FishManager.Instance.listWeapon[FishManager.Instance.currentGun].unlockState == true)
            {
                gunImg.sprite = SpriteManager.Instance.listGunInGame[FishManager.Instance.currentGun];
                checkGun = true;
            }
        }

        if (checkGun)
        {
            PlayerController.Instance.speed = FishManager.Instance.listWeapon[FishManager.Instance.currentGun].speedValue;
        }

        numGunImg.sprite = SpriteManager.Instance.listNumGun[FishManager.Instance.currentGun];
    }

    public void ShowCurrentGun()
    {
        // No unlock check here. It only syncs both sprites and the player's speed to whatever
        // currentGun already holds.
        gunImg.sprite = SpriteManager.Instance.listGunInGame[FishManager.Instance.currentGun];
        numGunImg.sprite = SpriteManager.Instance.listNumGun[FishManager.Instance.currentGun];
        PlayerController.Instance.speed = FishManager.Instance.listWeapon[FishManager.Instance.currentGun].speedValue;
    }

    public void ResumeGame()
    {
        isPaused = false;
    }

    public void PauseGame()
    {
        isPaused = true;
    }

    public void OkRewardBossUI()
    {
        // Restarts fish creation that IncreaseMapValue stopped when the map bar filled.
        FishManager.Instance.stopCreate = false;
    }

    public void SummonBoss1()
    {
        BossManager.Instance.currentBoss = (int)BossType.SUMMON1;
    }

    public void SummonBoss2()
    {
        BossManager.Instance.currentBoss = (int)BossType.SUMMON2;
    }

    public void SummonBoss3()
    {
        BossManager.Instance.currentBoss = (int)BossType.SUMMON3;
    }

    public void SummonBoss4()
    {
        BossManager.Instance.currentBoss = (int)BossType.SUMMON4;
    }

    public void CallActivePower()
    {
        // Nothing happens without a selected fairy; -1 is the default loaded in Start.
        if (FishManager.Instance.currentFairyInUse == -1) return;

        //status fairy turn to not ready
        fairyDataJson = PlayerPrefs.GetString(STOREDATA.FAIRYLIST);
        // The stored fairy list is deserialized, the entry in use is marked not ready, and the
        // list is saved back as JSON, so the fairy shows as spent on later loads.
        ListFairyData temp = new ListFairyData();
        temp = JsonUtility.FromJson<ListFairyData>(fairyDataJson);
        temp.listFairyItem[FishManager.Instance.currentFairyInUse].readyStatus = false;
        fairyDataJson = JsonUtility.ToJson(temp);
        PlayerPrefs.SetString(KEY.KEY_FAIRYSTORE, fairyDataJson);


        SoundManager.Instance.PlaySound(SoundManager.Instance.fairy, true, 1);
        // DelayPower starts the drain. The fairy buttons are disabled and greyed until
        // DecreasePower re-enables them.
        StartCoroutine(DelayPower());

        FishManager.Instance.readyFairy--;
        fairySelectBtn.enabled = false;
        activateFairy.enabled = false;
        activateFairy.gameObject.GetComponent<Image>().color = new Color(0.27f, 0.27f, 0.27f, 1);

        // Kept in fairyObj so DecreasePower can despawn this fairy when its power ends.
        fairyObj = FactoryController.Instance.fairyFactory.SpawnEnemy(FishManager.Instance.currentFairyInUse, PlayerController.Instance.fairyPos.transform);

        activeFairyCircle.SetActive(false);

        FishManager.Instance.UpdateTaskDaily(8); //8 is that action for fairy process in taskdaily list

        //active amor and move
        if (FishManager.Instance.currentFairyInUse == 7) //mui raptor
        {
            PlayerController.Instance.CallAmorEffectFairy();
        }
        else if (FishManager.Instance.currentFairyInUse == 4) //pheonix
        {
            PlayerController.Instance.CallAmorEffectFairy4();
        }
        else if (FishManager.Instance.currentFairyInUse == 9) //unicorn release movement
        {
            PlayerController.Instance.CallAmorFairy10();
        }

        //check tuto before
        if (!TutorialManager.instance.isTutFairy)
        {
            TutorialManager.instance.SetObjBack(TutorialManager.instance.btnFairy.transform);
            TutorialManager.instance.blackBoard.SetActive(false);
            TutorialManager.instance.isTutFairy = true;
            TutorialManager.instance.DoneTutFairy();
            TutorialManager.instance.chooseTran.gameObject.SetActive(false);

        }

        PopupManager.Instance.ShowPopup(PopupType.ActiveFairy);
    }

    IEnumerator DelayPower()
    {
        // isPowerActived must be true before DecreasePower starts, because its loop only runs
        // while the flag is set.
        isPowerActived = true;

        activeFairy.SetActive(false);

        StartCoroutine(DecreasePower(timeActivePower));

        yield return null;
    }

    public void TestPressShowTask()
    {
        PopupManager.Instance.ShowPopup(PopupType.Task);
    }

    IEnumerator DecreasePower(float timeActive)
    {
        int count = 0;

        // Each second removes 1/timeActivePower from the bar; for example, 10 gives 0.1 per tick,
        // so the bar empties in ten ticks. While FishManager.showLoadingMap is true the bar holds,
        // but count still advances. The loop ends on an empty bar, on count reaching timeActive,
        // or after the current wait once PressBackToMenu clears isPowerActived.
        while (powerValueImg.fillAmount > 0 && isPowerActived)
        {
            yield return new WaitForSeconds(1);
            count++;
            if (!FishManager.Instance.showLoadingMap)
            {
                powerValueImg.fillAmount -= 1 / timeActivePower;
            }


            if (count == timeActive)
            {
                isPowerActived = false;
            }
        }

        // Cleanup after the power ends: fairy 9's armour object is hidden, the fairy controls
        // return, and the spawned fairy is despawned.
        if (FishManager.Instance.currentFairyInUse == 9) //unicorn release effect
        {
            PlayerController.Instance.amorObj.SetActive(false);
        }

        activeFairy.SetActive(true);
        fairySelectBtn.enabled = true;

        if (fairyObj != null)
        {
            FactoryController.Instance.fairyFactory.DespawnEnemy(fairyObj);
        }


    }

    public void IncreaseMapValue(float value)
    {
        mapValue = mapValueImg.fillAmount;
        // Each point adds 1/5000 of the bar; for example, a value of 250 adds 0.05. Once full,
        // fish creation stops, checkFish is set and the back button is locked.
        mapValue += value / 5000;
        mapValueImg.fillAmount = mapValue;
        if (mapValueImg.fillAmount >= 1)
        {
            FishManager.Instance.stopCreate = true;
            FishManager.Instance.checkFish = true;
            backBtn.interactable = false;
        }
    }

    public void IncreasePowerValue(float value)
    {
        // Each point adds 1/300; for example, 30 adds 0.1. Overshoot clamps to exactly 1, so the
        // equality test still fires. This only recolours the button; it does not re-enable its
        // Button component.
        powerValueImg.fillAmount += value / 300;
        if (powerValueImg.fillAmount == 1)
        {
            activateFairy.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
    }

    public void BackStartUI()
    {
        // GameManager.PrepareGame runs first. The panels are then reset to the start screen and
        // the gun display is resynced.
        GameManager.Instance.PrepareGame();
        Reset();
        ShowStartUI();
        ShowCurrentGun();
    }

    public void LoadingHealthBossUI(float heal)
    {
        // Resets the boss bar to full and shows the starting health as text.
        imgHealBoss.fillAmount = 1;
        txtHealBoss.text = heal + "";
    }

    public void DecreaseHealBossUI(float dm, float heal)
    {
        // Damage is taken as a share of the boss's full health. Example: with currentHealBoss
        // 1000, a hit of 50 removes 0.05 of the bar. The text shows the remaining health passed
        // in.
        imgHealBoss.fillAmount -= dm / BossManager.Instance.currentHealBoss;
        txtHealBoss.text = heal + "";
    }
    #endregion



}
