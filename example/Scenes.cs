// The two scenes that the engine's editor held, built in code: the title/login scene
// ("Webservice") and the game scene. Inspector values come from data/game.json; the setting
// GAME_SERVER_URL (default http://127.0.0.1:5080) points WebService at the game server stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public const string Login = "Webservice";

    /// <summary>
    /// Read on each access, so the environment variable is looked up again every time the login
    /// scene is built; when it is unset the built-in default is used.
    /// </summary>
    public static string Server
    {
        get { return Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:5080"; }
    }

    /// <summary>
    /// Both scenes must be registered before the first load. The game scene's name is not fixed
    /// here: it comes from the loadingScene entry of the UILoginManager data, the same data that
    /// Apply gives the login manager.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene(Login, BuildLogin);
        Host.RegisterScene((string)Kit.Data["UILoginManager"]["loadingScene"], BuildGame);
    }

    /// <summary>
    /// Every object is built inactive under a Kit root and its references are assigned; then
    /// everything is activated at once at the end, so each script's fields are in place before it
    /// wakes.
    /// </summary>
    private static void BuildLogin()
    {
        WebService web = Kit.Root("WebService").AddComponent<WebService>();
        // WebService's three endpoint fields are filled by overwriting it from a small JSON
        // object. For example, login becomes the server base followed by /login.
        JsonUtility.FromJsonOverwrite(new JObject { ["login"] = Server + "/login", ["mineGold"] = Server + "/api/user/my-gold", ["regist"] = Server + "/register" }.ToString(), web);
        web.user = new UserWeb();
        web.myValue = new MyValue();
        Kit.Apply(Kit.Root("AdmobSetting").AddComponent<AdmobSetting>());

        GameObject canvas = Kit.Root("Canvas");
        // Apply runs before the form fields are assigned below, so these assignments win over
        // anything the data held for them.
        UILoginManager login = Kit.Apply(Kit.Child(canvas, "UILoginManager").AddComponent<UILoginManager>());
        login.startForm = Kit.Child(canvas, "startForm");
        Kit.Button(login.startForm, "StartButton", login.PressStartGame);
        // The login and register forms start inactive, so only the start form shows at first.
        login.loginForm = Kit.Child(canvas, "loginForm", false);
        login.inputPhoneLogin = Kit.Child(login.loginForm, "inputPhoneLogin").AddComponent<InputField>();
        login.inputPasswordLogin = Kit.Child(login.loginForm, "inputPasswordLogin").AddComponent<InputField>();
        Kit.Button(login.loginForm, "LoginButton", login.PressLogin);
        Kit.Button(login.loginForm, "RegisterButton", login.PressRegisterButton);
        Kit.Button(login.loginForm, "ForgotButton", login.PressForgetPassword);
        login.registForm = Kit.Child(canvas, "registForm", false);
        login.inputPhoneRegist = Kit.Child(login.registForm, "inputPhoneRegist").AddComponent<InputField>();
        login.inputPassRegist = Kit.Child(login.registForm, "inputPassRegist").AddComponent<InputField>();
        login.inputPassConfirm = Kit.Child(login.registForm, "inputPassConfirm").AddComponent<InputField>();
        Kit.Button(login.registForm, "CreateButton", login.PressRegist);

        // The alert starts hidden; MessageAlert.SetupInfo shows it.
        MessageAlert alert = Kit.Child(canvas, "MessageAlert", false).AddComponent<MessageAlert>();
        // txtBtn is the label on the alert's own button. The includeInactive flag is needed
        // because the alert object is inactive at this point.
        alert.txtBtn = Kit.Button(alert.gameObject, "AlertButton", alert.PressButton).GetComponentInChildren<Text>(true);
        // Fill then gives placeholders to the title and content Text fields that are still unset,
        // and leaves txtBtn as assigned.
        login.messageScript = Kit.Fill(alert);
        // The login manager is filled last, so only references not assigned above get
        // placeholders.
        Kit.Fill(login);
        Kit.ActivateAll();
    }

    /// <summary>
    /// Counts taken from the game data size every per-stage, per-gun, per-fairy and per-boss list,
    /// so data entry i lines up with prefab and sprite i.
    /// </summary>
    private static void BuildGame()
    {
        JObject data = Kit.Data;
        // Parent of all templates. It is never a Kit root, so it is never activated and the
        // templates under it never run, while top-level copies keep their own active flag and
        // start active.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        GameObject camera = Kit.Root("Main Camera");
        // PlayerController aims through Camera.main, which finds the camera by this tag.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<Collider2D>();
        camera.transform.position = new Vector3(0, 0, -10);
        // For example, with 3 entries in listWeapon, guns is 3 and the code below makes gun
        // sprites 0 to 2 and net and bullet pairs 0 to 2.
        int stages = data["FishManager"]["fishOfStageList"].Count();
        int guns = data["FishManager"]["listWeapon"].Count();
        int fairies = data["FishManager"]["listFairy"].Count();
        int bosses = data["BossView"].Count();
        int fishes = data["FishController"].Count();

        Kit.Root("GameManager").AddComponent<GameManager>();
        Kit.Root("CoinManager").AddComponent<Unicorn.CoinManager>();
        Unicorn.SoundManager sound = Kit.Fill(Kit.Root("SoundManager").AddComponent<Unicorn.SoundManager>());
        // One short clip per stage, matching the count of listBg.
        sound.listSoundBg = Enumerable.Range(0, stages).Select(i => AudioClip.Create("stage" + i, 1, 1, 44100, false)).ToList();
        Kit.Apply(Kit.Root("GameConfig").AddComponent<GameConfig>());
        SpriteManager sprites = Kit.Fill(Kit.Root("SpriteManager").AddComponent<SpriteManager>());
        sprites.listFish = Kit.Sprites("fish", fishes);
        // The quest sprite lists have a fixed count of 20, not one taken from the data.
        sprites.listQuestMain = Kit.Sprites("questMain", 20);
        sprites.listQuestDaily = Kit.Sprites("questDaily", 20);
        sprites.listGunInGame = Kit.Sprites("gun", guns);
        sprites.listNumGun = Kit.Sprites("gunNumber", guns);
        sprites.listFairyInGame = Kit.Sprites("fairy", fairies);
        sprites.listFairyInStore = Kit.Sprites("fairyStore", fairies);
        sprites.listFairyCircle = Kit.Sprites("fairyCircle", fairies);
        sprites.listBg = Kit.Sprites("background", stages);
        sprites.listBoss = Kit.Sprites("boss", bosses);

        FishManager fish = Kit.Apply(Kit.Root("FishManager").AddComponent<FishManager>());
        fish.backGround = Enumerable.Range(0, stages).Select(i => Background(i)).ToArray();
        // limitPlace sits at x = -20, left of the other placed objects.
        fish.limitPlace = Kit.Root("LimitPlace");
        fish.limitPlace.transform.position = new Vector3(-20, 0);
        // Four respawn points, two on each side at y = 3 and y = -1, named RespawnPlace0 to
        // RespawnPlace3.
        fish.listPlaceForRespawn = new[] { new Vector3(-9, 3), new Vector3(9, 3), new Vector3(-9, -1), new Vector3(9, -1) }
            .Select((p, i) => { GameObject place = Kit.Root("RespawnPlace" + i); place.transform.position = p; return place; }).ToArray();
        // Task row template. rewardBtn is set before Fill so that Fill does not replace it with a
        // placeholder.
        SimpleTask row = Kit.Child(prefabs, "TaskRow").AddComponent<SimpleTask>();
        row.rewardBtn = Kit.Button(row.gameObject, "rewardBtn");
        fish.btnSimple = new[] { Kit.Fill(row).gameObject };
        // The task lists start empty rather than null, because BossPopup.OnCustomHide walks and
        // clears currentTaskBossList.
        fish.currentTaskList = new List<GameObject>();
        fish.currentTaskBossList = new List<GameObject>();

        GameObject player = Kit.Root("Player");
        player.tag = "Player";
        player.transform.position = new Vector3(0, -4);
        player.AddComponent<Collider2D>();
        PlayerController playerController = player.AddComponent<PlayerController>();
        playerController.fairyPos = Kit.Child(player, "fairyPos");
        // The armour starts hidden; PlayerController's fairy calls show it.
        playerController.amorObj = Kit.Child(player, "Amor", false);
        playerController.amorObj.tag = "Amor";
        playerController.amorObj.AddComponent<Collider2D>();

        FactoryController factory = Kit.Root("FactoryController").AddComponent<FactoryController>();
        // Fish tags alternate by index: Fish0 and Fish2 are easy and Fish1 is hard. Entry i of the
        // FishController data configures fish i.
        factory.enemyFactory.prefabs = Enumerable.Range(0, fishes).Select(i =>
        {
            GameObject fish = Prefab(prefabs, "Fish" + i, i % 2 == 0 ? Tags.EASYFISH : Tags.HARDFISH, typeof(FishController));
            Kit.Apply(fish.GetComponent<FishController>(), data["FishController"][i]);
            return fish;
        }).ToArray();
        // Nets are built before bullets because bullet i takes net i as its gridBullet.
        factory.gridFactory.prefabs = Enumerable.Range(0, guns).Select(i => Prefab(prefabs, "Net" + i, "Untagged")).ToArray();
        factory.bulletFactory.prefabs = Enumerable.Range(0, guns).Select(i =>
        {
            GameObject bullet = Prefab(prefabs, "Bullet" + i, Tags.BULLET, typeof(Rigidbody2D), typeof(BulletView));
            Kit.Apply(bullet.GetComponent<BulletView>(), data["BulletView"][i]).gridBullet = factory.gridFactory.prefabs[i];
            return bullet;
        }).ToArray();
        // Boss bullets likewise come before bosses, since boss i fires boss bullet i. The
        // BulletBoss data needs at least as many entries as BossView.
        factory.bossBulletFactory.prefabs = Enumerable.Range(0, bosses).Select(i =>
        {
            GameObject bullet = Prefab(prefabs, "BossBullet" + i, Tags.BULLETBOSS, typeof(Rigidbody2D), typeof(Animator), typeof(BulletBoss));
            Kit.Apply(bullet.GetComponent<BulletBoss>(), data["BulletBoss"][i]);
            return bullet;
        }).ToArray();
        factory.bossFactory.prefabs = Enumerable.Range(0, bosses).Select(i =>
        {
            GameObject boss = Prefab(prefabs, "Boss" + i, Tags.BOSS, typeof(Animator), typeof(BossView));
            Kit.Apply(boss.GetComponent<BossView>(), data["BossView"][i]).bulletBoss = factory.bossBulletFactory.prefabs[i];
            return boss;
        }).ToArray();
        factory.fairyFactory.prefabs = Enumerable.Range(0, fairies).Select(i =>
        {
            GameObject fairy = Prefab(prefabs, "Fairy" + i, "Untagged", typeof(FairyView));
            // Each fairy template keeps its own index.
            fairy.GetComponent<FairyView>().id = i;
            return fairy;
        }).ToArray();
        factory.coinFactory.prefabs = new[] { Prefab(prefabs, "CoinItem", "Untagged", typeof(CoinItem)) };
        // coinFactory holds a single prefab, id 0, and it gets its text child here.
        factory.coinFactory.prefabs[0].GetComponent<CoinItem>().coinTxt = Kit.Child(factory.coinFactory.prefabs[0], "coinTxt").AddComponent<TextMesh>();

        BossManager bossManager = Kit.Apply(Kit.Root("BossManager").AddComponent<BossManager>());
        bossManager.player = player.transform;
        // Bosses are placed at (0, 3), above the player at (0, -4).
        bossManager.placeBoss = Kit.Child(bossManager.gameObject, "placeBoss");
        bossManager.placeBoss.transform.position = new Vector3(0, 3);

        GameObject canvas = Kit.Root("Canvas");
        // Apply runs before Fill: data values come first, and Fill gives placeholders only to
        // references that are still unset.
        AdmobManager admob = Kit.Fill(Kit.Apply(Kit.Child(canvas, "AdmobManager").AddComponent<AdmobManager>()));
        UIManager ui = Kit.Apply(Kit.Child(canvas, "UIManager").AddComponent<UIManager>());
        // Set before Fill so that the real AdmobManager is kept.
        ui.admobManager = admob;
        Kit.Fill(ui);
        // Listeners are added after Fill because these buttons are the placeholders that Fill
        // makes.
        ui.fairySelectBtn.onClick.AddListener(ui.PressFairySelect);
        ui.activateFairy.onClick.AddListener(ui.CallActivePower);
        ui.btnBossProcess.onClick.AddListener(ui.PressBoss);
        ui.backBtn.onClick.AddListener(ui.PressBackToMenu);
        // Both fill bars start empty.
        ui.mapValueImg.fillAmount = 0;
        ui.powerValueImg.fillAmount = 0;
        TutorialManager tutorial = Kit.Child(canvas, "TutorialManager").AddComponent<TutorialManager>();
        // The tutorial points at the same button objects and black panel as the UI manager; they
        // are assigned before the tutorial's own Fill.
        tutorial.btnFairy = ui.fairySelectBtn.gameObject;
        tutorial.btnBossInGame = ui.btnBossProcess.gameObject;
        tutorial.blackBoard = ui.blackPanel;
        Kit.Fill(tutorial);
        StoreUIManager store = Kit.Fill(Kit.Apply(Kit.Child(canvas, "StoreUIManager").AddComponent<StoreUIManager>()));
        store.powerSlider.maxValue = Weapon.MAX_POWER_LEVEL;
        store.speedSlider.maxValue = Weapon.MAX_SPEED_LEVEL;

        GameObject pointer = Kit.Child(canvas, "SpinPointer");
        pointer.AddComponent<Collider2D>();
        pointer.AddComponent<SpinButtonController>();
        DailySpin wheel = Kit.Fill(Kit.Apply(Kit.Child(canvas, "DailySpin").AddComponent<DailySpin>()));
        // Five slices are made under the wheel's spin transform, tagged DailyRedSlice through
        // DailyYellowSlice, in the same order as COLORSPIN.
        foreach (string color in new[] { "Red", "Blue", "Purple", "Green", "Yellow" })
        {
            Prefab(wheel.spinTrans.gameObject, color + "Slice", "Daily" + color + "Slice");
        }
        Prefab(canvas, "DailySpinStick", "Untagged", typeof(DailySpinStick));
        // This object is made with a RectTransform from the start, unlike objects made with
        // Kit.Child.
        GameObject panel = new GameObject("DragPanel", typeof(RectTransform));
        panel.transform.SetParent(canvas.transform, false);
        panel.AddComponent<DragPanel>();

        PopupManager popupManager = Kit.Child(canvas, "PopupManager").AddComponent<PopupManager>();
        // popupItems is not public, so it is set through Kit.Set's reflection.
        Kit.Set(popupManager, "popupItems", Popups(prefabs));

        Kit.Apply(Kit.Root("AutoRotate").AddComponent<AutoRotate>());
        Kit.Apply(Kit.Root("RotateObject").AddComponent<RotateObject>());
        Kit.Apply(Kit.Root("CircleBG").AddComponent<CircleBGController>());
        // The coin template carries a MeshCollider besides the Collider2D that Prefab adds.
        Prefab(Kit.Root("Coins"), "Coin", "Untagged", typeof(MeshCollider), typeof(CoinController));
        GameObject bottom = Kit.Root("Bottom");
        bottom.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("bottom");
        bottom.AddComponent<BottomView>();
        Kit.ActivateAll();
    }

    /// <summary>
    /// Each stage background is its own root, activated with the rest of the scene.
    /// </summary>
    private static GameObject Background(int stage)
    {
        GameObject bg = Kit.Root("Background" + stage);
        bg.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("background" + stage);
        Kit.Fill(bg.AddComponent<BackGroundController>());
        return bg;
    }

    // An object under parent with a tag, a 2D collider and the given components.
    private static GameObject Prefab(GameObject parent, string name, string tag, params Type[] components)
    {
        GameObject go = Kit.Child(parent, name);
        go.tag = tag;
        go.AddComponent<Collider2D>();
        // Each added component gets placeholders for its unset UI references, in the order the
        // components are given.
        foreach (Type type in components) Kit.Fill(go.AddComponent(type));
        return go;
    }

    // Every popup of the game, one PopupType each, kept as prefabs under the inactive root.
    private static List<PopupItem> Popups(GameObject prefabs)
    {
        JObject data = Kit.Data;
        List<PopupItem> items = new List<PopupItem>();
        // Every popup is made through this helper, so items gets one entry per call, in call
        // order.
        T Popup<T>(PopupType type, string name) where T : PopupBase
        {
            T popup = Kit.Child(prefabs, name).AddComponent<T>();
            items.Add(new PopupItem(type, popup));
            return popup;
        }

        // The message box's content lives on a child. Its private button labels and its two-button
        // list are set by reflection before Fill.
        MessageBoxContent content = Kit.Child(Popup<MessageBoxPopup>(PopupType.MessageBox, "Message Box Popup").gameObject, "Content").AddComponent<MessageBoxContent>();
        Kit.Set(content, "contentPositiveButton", "OK");
        Kit.Set(content, "contentNegativeButton", "Cancel");
        GameObject buttons = Kit.Child(content.gameObject, "Buttons");
        Kit.Set(content, "buttons", new List<Button> { Kit.Button(buttons, "Button1"), Kit.Button(buttons, "Button2") });
        Kit.Fill(content);

        SettingPopup setting = Kit.Fill(Popup<SettingPopup>(PopupType.Setting, "Setting Popup"));
        // The dropdown and slider are private placeholders made by Fill, read back through Kit.Get
        // to wire their listeners; the value each listener receives is ignored.
        Kit.Get<Dropdown>(setting, "dropDownBtn").onValueChanged.AddListener(value => setting.CheckDropDown());
        Kit.Get<Slider>(setting, "soundFxSlider").onValueChanged.AddListener(value => setting.SoundFXChanged());

        Kit.Fill(Popup<ChargePopup>(PopupType.Charge, "Charge Popup"));
        // The video reward finds this popup by its tag and by the name its copy gets.
        DailySpinPopup daily = Kit.Fill(Kit.Apply(Popup<DailySpinPopup>(PopupType.DailySpin, "Daily Spin Popup")));
        daily.gameObject.tag = "DailySpin";
        daily.spinButton.onClick.AddListener(daily.PressRollSpin);
        // Ten reward slots under the spin transform, tagged Daily0 to Daily9.
        for (int i = 0; i < 10; i++) Prefab(daily.spinTrans.gameObject, "Daily" + i, "Daily" + i);
        LuckySpinPopup lucky = Kit.Fill(Kit.Apply(Popup<LuckySpinPopup>(PopupType.LuckySpin, "Lucky Spin Popup")));
        lucky.spinButton.onClick.AddListener(lucky.PressRollSpin);
        // Five slots on the lucky wheel, tagged Lucky0 to Lucky4.
        for (int i = 0; i < 5; i++) Prefab(lucky.spinTrans.gameObject, "Lucky" + i, "Lucky" + i);
        Kit.Fill(Popup<IntroduceBOSS>(PopupType.IntroduceBOSS, "Introduce Boss Popup"));
        Kit.Fill(Popup<IntroduceFairy>(PopupType.IntroduceFairy, "Introduce Fairy Popup"));
        Kit.Fill(Popup<LoadMapPopup>(PopupType.LoadingMap, "Load Map Popup"));
        Kit.Fill(Popup<RechargePopup>(PopupType.Recharge, "Recharge Popup"));
        Kit.Fill(Popup<TaskPopup>(PopupType.Task, "Task Popup"));

        // BossPopup is not filled; all its fields are set here.
        BossPopup boss = Popup<BossPopup>(PopupType.BOSS, "Boss Popup");
        // The boss task row is a template under prefabs; BossPopup passes it to CreateBossTask.
        boss.bossTask = Kit.Fill(Kit.Child(prefabs, "BossTaskRow").AddComponent<BossTask>()).gameObject;
        // There are four info panels, so BossPopup.OnCustomShow can handle at most four bosses in
        // FishManager's list.
        boss.bossInfos = Enumerable.Range(0, 4).Select(i => Kit.Fill(Kit.Child(boss.gameObject, "Boss" + i + " Info").AddComponent<BossInfo>())).ToArray();
        // Summon button i maps to BossType i and calls Summon(i). Here i is the Select lambda's
        // own parameter, so each button keeps its index; for example, Summon2 calls Summon(2).
        boss.bossItems = Enumerable.Range(0, 4).Select(i => new BossItem((BossType)i, Kit.Button(boss.gameObject, "Summon" + i, () => boss.Summon(i)).gameObject)).ToArray();

        StorePopup storePopup = Kit.Fill(Popup<StorePopup>(PopupType.Store, "Store Popup"));
        WeaponItemController item = Kit.Child(prefabs, "WeaponItem").AddComponent<WeaponItemController>();
        // Three private button fields are set by reflection; only the upgrade button gets a click
        // handler.
        foreach (string button in new[] { "coinBtn", "diamondBtn", "crackBtn" }) Kit.Set(item, button, Kit.Button(item.gameObject, button).gameObject);
        Kit.Set(item, "upgradeBtn", Kit.Button(item.gameObject, "upgradeBtn", item.PressUpgrade).gameObject);
        // One store sprite per weapon in the data.
        item.listWeaponItems = Kit.Sprites("weapon", data["FishManager"]["listWeapon"].Count()).ToArray();
        storePopup.weaponItem = Kit.Fill(item);

        Kit.Fill(Kit.Child(Popup<UpgradePopup>(PopupType.Upgrade, "Upgrade Popup").gameObject, "Upgrade").AddComponent<UpgradeController>());
        FairySelectPopup fairySelect = Kit.Fill(Popup<FairySelectPopup>(PopupType.FairySelect, "Fairy Select Popup"));
        // The row's own Button selects the fairy. Its first child is the detail button, which
        // FairySelectPopup reads with GetChild(0).
        fairySelect.fairyRow = Kit.Child(prefabs, "FairyRow");
        fairySelect.fairyRow.AddComponent<Image>();
        fairySelect.fairyRow.AddComponent<Button>();
        Kit.Button(fairySelect.fairyRow, "FairyDetailButton");
        // The active fairy popup is a plain PopupBase.
        Popup<PopupBase>(PopupType.ActiveFairy, "Active Fairy Popup");
        Kit.Fill(Popup<LOADINGPopup>(PopupType.LOADING, "Loading Boss Popup"));
        Kit.Fill(Popup<FairyDetailPopup>(PopupType.FairyDetail, "Fairy Detail Popup"));
        Popup<MinigamePopup>(PopupType.Minigame, "Minigame Popup");
        // The SMS popup takes only data values and gets no placeholders.
        Kit.Apply(Popup<SMSPopup>(PopupType.SMS, "SMS Popup"));
        return items;
    }
}
