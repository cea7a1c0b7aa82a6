// Jobs 6-10 (scene start, play and leave, guns, shots, map progress) and the rules they rest on.
using System.Linq;
using Unicorn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    private static FishManager Fish => FishManager.Instance;
    private static UIManager UI => UIManager.Instance;
    /// <summary>
    /// Takes the clip of the second AudioSource on the SoundManager, index 1, which these tests
    /// compare against listSoundBg to tell which stage's music is playing.
    /// </summary>
    private static AudioClip Music => SoundManager.Instance.GetComponents<AudioSource>()[1].clip;

    /// <summary>
    /// Returns null when no fish of either tag is in the scene; loops below rely on that null to
    /// stop.
    /// </summary>
    private static GameObject AnyFish => GameObject.FindGameObjectWithTag(Tags.EASYFISH) ?? GameObject.FindGameObjectWithTag(Tags.HARDFISH);

    private void Shoot(string target)
    {
        // Taps the bottom centre of a 1920-wide screen, waits for the bullet to appear, then
        // simulates its contact with the named target.
        Run("click 960 1080", "wait 0.1", "touch Bullet0(Clone) " + target);
    }

    // What a player does to end a stage: shoot fish until the map bar is full.
    private void CatchFishUntilTheMapIsFull()
    {
        // Capped at 300 rounds, so a stage that never fills ends the loop instead of hanging; the
        // caller then asserts that the bar reached 1.
        for (int i = 0; i < 300 && UI.mapValueImg.fillAmount < 1; i++)
        {
            // With nothing on screen it waits half a second for the next fish to spawn.
            if (AnyFish == null) Run("wait 0.5");
            else Shoot(AnyFish.name);
        }
    }

    private void LetTheFishLeave()
    {
        // Each "leave" removes one fish from the tag search, so AnyFish is queried again every
        // round; the cap of 100 bounds the loop.
        for (int i = 0; i < 100 && AnyFish != null; i++) Run("leave " + AnyFish.name + " \"Main Camera\"");
    }

    [Fact]
    public void SceneStartCreatesTheSavedDataAndALaterRunReadsItBack()
    {
        LogIn();
        Assert.Matches(@"coinTxt: 0\s+crackTxt: 0\s+diamonTxt: 0", Output);
        // The second argument names the missing key in the failure message.
        foreach (string key in new[] { KEY.KEY_ALLTASK, KEY.KEY_TASK, KEY.KEY_BOSSREQUIRE, STOREDATA.WEAPONLIST, STOREDATA.FAIRYLIST, "TimerDailySpin" }) Assert.True(PlayerPrefs.HasKey(key), key);
        Assert.Equal(5, Fish.currentTaskListSaved.Count);
        Assert.True(UI.startUI.activeSelf);
        Assert.Same(SpriteManager.Instance.listGunInGame[0], UI.gunImg.sprite);

        Fish.numStage = 2;
        // SaveMap writes numStage to PlayerPrefs, which is the only state that Start keeps.
        Fish.SaveMap();
        CoinManager.Instance.AddCoins(700);
        Start();
        Run("click StartButton", "wait 0.1");
        Assert.Contains("coinTxt: 700", Output);
        Assert.Equal(2, Fish.numStage);
        Vector3 limit = Fish.limitPlace.transform.position;
        // With stage 2 loaded, the first two backgrounds sit at limitPlace and the third does not,
        // so the number at the limit follows numStage.
        Assert.Equal(new[] { true, true, false }, Fish.backGround.Select(bg => bg.transform.position.Equals(limit)));
    }

    [Fact]
    public void StartGamePlaysTheStageAndBackOrExitAsksFirst()
    {
        LogIn();
        // Reading Output clears the buffer, so this drops the login text before counting spawns.
        Output.ToString();
        Run("send UIManager StartGame", "wait 0.5");
        Assert.True(UI.ingameUI.activeSelf);
        Assert.Same(SoundManager.Instance.listSoundBg[0], Music);
        // Counts only lines that are exactly "+ Fish0(Clone)", so exactly three creations are
        // expected in the first half second.
        Assert.Equal(3, Output.Split('\n').Count(l => l.Trim() == "+ Fish0(Clone)"));
        Vector3 at = Host.Find<Collider2D>("Fish0(Clone)").transform.position;
        Assert.Contains(Fish.listPlaceForRespawn, p => p.transform.position.y == at.y);

        BossManager.Instance.SummonBoss(0);
        // Button1 dismisses the back confirmation and play goes on; Button2 confirms, and after
        // 1.1 s the start UI is back with the summoned boss destroyed.
        Run("click backBtn", "click Button1");
        Assert.True(UI.ingameUI.activeSelf);
        Run("click backBtn", "click Button2", "wait 1.1");
        Assert.True(UI.startUI.activeSelf);
        Assert.Null(Host.Find<BossView>("Boss0(Clone)"));
        Run("send UIManager StartGame", "wait 2.5");
        Assert.DoesNotContain("+ Fish1(Clone)", Output);

        Run("send UIManager StartGame", "send UIManager EndGame", "wait 1.1");
        Assert.False(UI.ingameUI.activeSelf);
        Run("send UIManager RestartGame", "wait 0.3");
        Assert.Contains("scene: Game", Output);
        Run("send UIManager PressExitGame", "click Button2", "send UIManager PressSetting");
        // After exit is confirmed, a settings request must not open any popup.
        Assert.DoesNotContain("Setting Popup", Output);
    }

    [Fact]
    public void ChangingGunSkipsLockedGunsAndSetsSpriteNumberAndSpeed()
    {
        LogIn();
        Run("send UIManager ChangeRightGun");
        // With only gun 0 unlocked, switching right stays on 0.
        Assert.Equal(0, Fish.currentGun);
        Fish.listWeapon[2].unlockState = true;
        Run("send UIManager ChangeRightGun");
        // Gun 1 is still locked, so right goes from 0 straight to 2; gun 2 is expected to shoot at
        // speed 10.
        Assert.Equal(2, Fish.currentGun);
        Assert.Same(SpriteManager.Instance.listGunInGame[2], UI.gunImg.sprite);
        Assert.Same(SpriteManager.Instance.listNumGun[2], UI.numGunImg.sprite);
        Assert.Equal(10f, PlayerController.Instance.speed);
        Run("send UIManager ChangeLeftGun");
        Assert.Equal(0, Fish.currentGun);
        // Left from 0 wraps around to the highest unlocked gun, 2.
        Run("send UIManager ChangeLeftGun");
        Assert.Equal(2, Fish.currentGun);
    }

    [Fact]
    public void AShotFliesAtTheGunSpeedAndHitsOrLeavesBackIntoThePool()
    {
        LogIn();
        Run("send UIManager StartGame", "wait 0.5");
        BossManager.Instance.SummonBoss(0);
        // Waits 2.1 s so the boss and its bullet exist before the loop shoots at each of them.
        Run("wait 2.1");
        Output.ToString();
        Run("click 960 1080");
        GameObject bullet = Host.Find<BulletView>("Bullet0(Clone)");
        // Gun 0's bullet fired from the bottom centre goes straight up at speed 8.
        Assert.Equal(new Vector2(0, 8), bullet.GetComponent<Rigidbody2D>().velocity);
        foreach (string target in new[] { "Fish0(Clone)", "Boss0(Clone)", "BossBullet0(Clone)" })
        {
            Run("wait 0.1", "touch Bullet0(Clone) " + target);
            Assert.Contains("+ Net0(Clone)", Output);
            Assert.False(bullet.activeSelf);
            Run("click 960 1080");
            // The same object comes back active on the next click, so every hit returns the bullet
            // to a pool instead of destroying it.
            Assert.True(bullet.activeSelf);
        }
        Run("wait 0.1", "leave Bullet0(Clone) \"Main Camera\"");
        Assert.False(bullet.activeSelf);
    }

    [Fact]
    public void AFullMapStopsSpawningAndMovesToTheNextStageWhenTheFishAreGone()
    {
        LogIn();
        Run("send UIManager StartGame");
        CatchFishUntilTheMapIsFull();
        Assert.Equal(1f, UI.mapValueImg.fillAmount);
        Assert.True(Fish.stopCreate);
        // With the map bar full the back button is disabled, so clicking it opens no Message Box
        // (checked below).
        Assert.False(UI.backBtn.interactable);
        Run("click backBtn", "wait 1");
        LetTheFishLeave();
        Run("wait 1");
        string shown = Output;
        Assert.DoesNotContain("Message Box", shown);
        Assert.Contains("+ Load Map Popup(Clone)", shown);
        Run("wait 3");
        Assert.Equal(1, Fish.numStage);
        Assert.Equal(1, PlayerPrefs.GetInt(KEY.KEY_STAGE));
        Assert.Same(SoundManager.Instance.listSoundBg[1], Music);
        Assert.Null(Host.Find<LoadMapPopup>("Load Map Popup(Clone)"));
        Assert.True(UI.backBtn.interactable);
        // After the stage change, background 0 has moved to x between -20 and -19.
        Assert.InRange(Fish.backGround[0].transform.position.x, -20f, -19f);
        Assert.Equal(0f, UI.mapValueImg.fillAmount);
        Assert.False(Fish.stopCreate);
        Run("wait 4");
        // Stage 1 spawns only fish ids 3, 4 and 5.
        Assert.Contains(AnyFish.GetComponent<FishController>().idFish, new[] { 3, 4, 5 });
    }

    [Fact]
    public void ACaughtFishPaysFillsTheBarsAdvancesItsQuestAndBossAndAWoundedOneComesBackWhole()
    {
        LogIn();
        Run("send UIManager StartGame", "wait 1");
        GameObject fish = Host.Find<FishController>("Fish0(Clone)");
        Assert.InRange(fish.transform.position.x, -8.5f, 8.5f);
        Shoot("Fish0(Clone)");
        Run("wait 0.1");
        string shown = Output;
        Assert.False(fish.activeSelf);
        Assert.Contains("coinTxt: 2", shown);
        Assert.Contains("+ CoinItem(Clone)", shown);
        // By the numbers in TheMapAndPowerBarsStartEmpty, 2500 fills half the map bar and 150 half
        // the power bar, so full is 5000 and 300. One catch therefore adds 100 to the map (0.02)
        // and 2 to the power bar.
        Assert.Equal(new[] { 0.02f, 2f / 300 }, new[] { UI.mapValueImg.fillAmount, UI.powerValueImg.fillAmount });
        Assert.Equal(1, Fish.taskSystem.taskList[0].percentDone);
        Assert.Equal(1, Fish.bossList[0].listBossRequire[0].percentDone);

        Run("wait 2.7");
        fish = Host.Find<FishController>("Fish1(Clone)");
        Shoot("Fish1(Clone)");
        // One shot does not catch Fish1. After it leaves and comes back 10.8 s later, a single
        // shot again fails and coins stay at 2, so its damage was not kept.
        Assert.True(fish.activeSelf);
        Run("leave Fish1(Clone) \"Main Camera\"");
        Assert.False(fish.activeSelf);
        Run("wait 10.8");
        Shoot("Fish1(Clone)");
        Assert.True(fish.activeSelf);
        Assert.Equal(2, CoinManager.Instance.Coins);
    }

    [Fact]
    public void ABulletThatTouchesTheBossTakesTheGunsDamageOffItsHealth()
    {
        LogIn();
        CoinManager.Instance.AddCoins(1000);
        // Spends coins to upgrade gun 0's power before the shot; the boss is expected to show
        // 2989.9 health after one hit.
        Run("send StoreUIManager ShowWeaponInformation 0", "send StoreUIManager CoinUpgradePower", "send UIManager StartGame");
        BossManager.Instance.SummonBoss(0);
        Shoot("Boss0(Clone)");
        Assert.Contains("txtHealBoss: 2989.9", Output);
    }

    [Fact]
    public void TheMapAndPowerBarsStartEmpty()
    {
        LogIn();
        Run("send UIManager StartGame", "send UIManager IncreaseMapValue 2500", "send UIManager IncreasePowerValue 150");
        Assert.Equal(0.5f, UI.mapValueImg.fillAmount);
        Assert.Equal(0.5f, UI.powerValueImg.fillAmount);
        // A half-full map bar leaves spawning on.
        Assert.False(Fish.stopCreate);
    }

    [Fact]
    public void ALaterRunReadsBackProgressInsteadOfStartingAfresh()
    {
        LogIn();
        Fish.UpdateTaskStory(new[] { 0 });
        Task daily = Fish.currentTaskListSaved.First(t => !t.gunRequire);
        Fish.UpdateTaskDaily(daily.id);
        Fish.UpdateBossProcess(0);
        ListWeaponData weapons = JsonUtility.FromJson<ListWeaponData>(PlayerPrefs.GetString(STOREDATA.WEAPONLIST));
        weapons.listWeaponItem[1].unlockState = true;
        PlayerPrefs.SetString(STOREDATA.WEAPONLIST, JsonUtility.ToJson(weapons));
        string dailies = string.Join(",", Fish.currentTaskListSaved.Select(t => t.id));
        // The 10 s wait before quitting is what puts timeSpinDaily, read back after the restart,
        // between 3580 and 3591.
        Run("wait 10", "quit");

        Start();
        Run("click StartButton", "wait 0.1");
        Assert.Equal(1, Fish.taskSystem.taskList[0].percentDone);
        // The same daily task ids come back in the same order, so a later run does not draw a new
        // set.
        Assert.Equal(dailies, string.Join(",", Fish.currentTaskListSaved.Select(t => t.id)));
        Assert.Equal(1, Fish.currentTaskListSaved.First(t => t.id == daily.id).percentDone);
        Assert.Equal(1, Fish.bossList[0].listBossRequire[0].percentDone);
        Assert.True(Fish.listWeapon[1].unlockState);
        Assert.InRange(Fish.timeSpinDaily, 3580f, 3591f);
    }

    [Fact]
    public void AShotTakesTheCurrentGunAndAPooledBulletStartsAfresh()
    {
        LogIn();
        Run("click 960 1080");
        Assert.DoesNotContain("+ Bullet", Output);
        Run("send UIManager StartGame", "send UIManager PauseGame", "click 960 1080");
        // No bullet is fired before StartGame or while the game is paused.
        Assert.DoesNotContain("+ Bullet", Output);
        Fish.listWeapon[1].unlockState = true;
        Run("send UIManager ResumeGame", "send UIManager ChangeRightGun", "click 1920 540");
        Assert.Contains("+ Bullet1(Clone)", Output);
        Vector2 velocity = Host.Find<BulletView>("Bullet1(Clone)").GetComponent<Rigidbody2D>().velocity;
        // Gun 1 fired at the middle of the right edge flies up and to the right at speed 9,
        // compared to three decimal places.
        Assert.Equal(9f, velocity.magnitude, 3);
        Assert.True(velocity.x > 0 && velocity.y > 0);

        Run("send UIManager ChangeLeftGun", "click 960 1080", "wait 0.5", "leave Bullet0(Clone) \"Main Camera\"");
        Assert.Null(Host.Find<BulletView>("Bullet0(Clone)"));
        Output.ToString();
        Run("click 960 1080");
        // No "+ Bullet" creation line, yet Bullet0 is found again, so the pooled bullet was
        // reused; it restarts at velocity (0, 8) from y between -4 and -3.8.
        Assert.DoesNotContain("+ Bullet", Output);
        GameObject bullet = Host.Find<BulletView>("Bullet0(Clone)");
        Assert.Equal(new Vector2(0, 8), bullet.GetComponent<Rigidbody2D>().velocity);
        Assert.InRange(bullet.transform.position.y, -4f, -3.8f);
        Run("touch Bullet0(Clone) Fish0(Clone)");
        Assert.Contains("no contact", Output);
    }

    [Fact]
    public void TheLastStageWrapsToTheFirstAndPutsTheBackgroundsBack()
    {
        LogIn();
        PlayerPrefs.SetInt(KEY.KEY_STAGE, 2);
        Start();
        // From stage 2, the last stage, a full map plus the fish leaving wraps to stage 0: the
        // popup shows background 0, stage 0 is saved, every background is back at the origin, and
        // music 0 plays.
        Run("click StartButton", "wait 0.1", "send UIManager StartGame", "wait 0.5", "send UIManager IncreaseMapValue 5000");
        LetTheFishLeave();
        Run("wait 1");
        Assert.Same(SpriteManager.Instance.listBg[0], Host.Find<LoadMapPopup>("Load Map Popup(Clone)").GetComponent<LoadMapPopup>().imgBg.sprite);
        Run("wait 3");
        Assert.Equal(0, Fish.numStage);
        Assert.Equal(0, PlayerPrefs.GetInt(KEY.KEY_STAGE));
        Assert.All(Fish.backGround, bg => Assert.Equal(Vector3.zero, bg.transform.position));
        Assert.Same(SoundManager.Instance.listSoundBg[0], Music);
    }
}
