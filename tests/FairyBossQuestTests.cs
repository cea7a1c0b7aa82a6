// Jobs 11-13 (fairy power, boss fights, quests) and their rules: fairy damage, boss rewards, the
// tutorial's end, the quests' day change.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Unicorn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test logs in, drives the game through Run commands, Host.Find and direct manager calls, and
/// then checks the game's state and the printed Output.
/// </summary>
public class FairyBossQuestTests : GameTest
{
    private static FishManager Fish => FishManager.Instance;
    private static UIManager UI => UIManager.Instance;
    /// <summary>
    /// The power is read from the bar's fill, which runs from 0 to 1, so every asserted power is a
    /// fraction of a full bar.
    /// </summary>
    private static float Power => UI.powerValueImg.fillAmount;
    private static int Coins => CoinManager.Instance.Coins;
    private static bool Armour => PlayerController.Instance.amorObj.activeSelf;

    /// <summary>
    /// Gives null when no clone of that boss exists, which is how the tests check that a boss has
    /// gone.
    /// </summary>
    private static BossView Boss(int id) => Host.Find<BossView>("Boss" + id + "(Clone)")?.GetComponent<BossView>();

    private void ChooseFairy(int id, bool detail = false)
    {
        Run("click fairySelectBtn");
        // The row's index in the popup content is the fairy id; with detail, the row's first child
        // button opens the description instead of choosing the fairy.
        Transform row = Host.Find<FairySelectPopup>("Fairy Select Popup(Clone)").GetComponent<FairySelectPopup>().content.GetChild(id);
        (detail ? row.GetChild(0) : row).GetComponent<Button>().onClick.Invoke();
    }

    [Fact]
    public void AChosenFairyComesWithThePowerAndLeavesWhenTheBarDrains()
    {
        LogIn();
        Run("send UIManager StartGame", "wait 0.5");
        ChooseFairy(7, detail: true);
        Assert.Contains("detail: " + TextManager.instance.fairyVirgoDes, Output);
        Run("click close", "send \"Fairy Select Popup(Clone)\" PressCancel");
        ChooseFairy(7);
        Assert.Equal(7, PlayerPrefs.GetInt(KEY.KEY_FAIRYINUSE));
        Assert.Same(SpriteManager.Instance.listFairyInGame[7], UI.activateFairy.GetComponent<Image>().sprite);
        Start();
        Run("click StartButton", "wait 0.1", "send UIManager StartGame");
        // Puts task 8 first in the saved daily list, so that activating the fairy can be seen
        // advancing it to 1.
        Fish.currentTaskListSaved[0] = Fish.taskList.First(t => t.id == 8);

        Run("click activateFairy");
        GameObject fairy = Host.Find<FairyView>("Fairy7(Clone)");
        Assert.Equal(PlayerController.Instance.fairyPos.transform.position, fairy.transform.position);
        Assert.True(Armour);
        Assert.Equal(1, Fish.currentTaskListSaved[0].percentDone);
        // After 5 seconds the bar is about half drained, and a click while the power runs leaves
        // it near half; readyFairy reads 11.
        Run("wait 5", "click activateFairy");
        Assert.InRange(Power, 0.4f, 0.6f);
        Assert.Equal(11, Fish.readyFairy);
        // 5 plus 6 seconds empties the bar: the fairy hides, the armour drops and the select
        // button works again, and 150 power then fills half the bar.
        Run("wait 6");
        Assert.Equal(0f, Power);
        Assert.False(fairy.activeSelf);
        Assert.False(Armour);
        Assert.True(UI.fairySelectBtn.enabled);
        Run("send UIManager IncreasePowerValue 150");
        Assert.Equal(0.5f, Power, 3);

        // A restart brings back neither the power nor the activate button.
        Start();
        Run("click StartButton", "wait 0.1");
        Assert.False(UI.activateFairy.enabled);
        Assert.Equal(0f, Power);
    }

    [Fact]
    public void EachFairyHasItsOwnArmourAndBossDamageRule()
    {
        LogIn();
        Run("send UIManager StartGame");
        // Fairies 1, 4 and 9 are each run and left for 11 seconds; only 4 and 9 put on armour, and
        // it is gone by the end.
        foreach (int id in new[] { 1, 4, 9 })
        {
            ChooseFairy(id);
            Run("send UIManager CallActivePower");
            Assert.Equal(id != 1, Armour);
            Run("wait 11");
            Assert.False(Armour);
        }

        BossManager.Instance.SummonBoss(0);
        BossView boss = Boss(0);
        // A fresh boss 0 has 3000 health, and a hit of 100 with no power leaves 2900.
        boss.CaculateHeathyOfBoss(100);
        Assert.Equal(2900f, boss.healthy);
        UI.isPowerActived = true;
        int coins = Coins;
        // With power on, the same 100 hit does 115, 75, 65 and 125 damage for fairies 11, 0, 5 and
        // 8 (2900 to 2785, 2710, 2645, then 2520); the four hits add 5 coins in all.
        foreach ((int fairy, float health) in new[] { (11, 2785f), (0, 2710f), (5, 2645f), (8, 2520f) })
        {
            Fish.currentFairyInUse = fairy;
            boss.CaculateHeathyOfBoss(100);
            Assert.Equal(health, boss.healthy, 2);
        }
        Assert.Equal(coins + 5, Coins);
        // Fairy 9's two hits plus 5 seconds cut 2520 by 3% four times: 2520 × 0.97⁴ ≈ 2230.9.
        Fish.currentFairyInUse = 9;
        boss.CaculateHeathyOfBoss(100);
        boss.CaculateHeathyOfBoss(100);
        Run("wait 5");
        Assert.Equal(2520f * 0.97f * 0.97f * 0.97f * 0.97f, boss.healthy, 1);
    }

    [Fact]
    public void ACompletedBossIsSummonedFightsAndPaysWhenKilled()
    {
        LogIn();
        Run("send UIManager StartGame", "wait 0.5");
        CoinManager.Instance.AddCoins(1000);
        // Five fish 0 fill boss 0's first requirement (5/5), and fish 1 and 2 start the others; no
        // Summon0 button shows until all are met.
        foreach (int fish in new[] { 0, 0, 0, 0, 0, 1, 2 }) Fish.UpdateBossProcess(fish);
        Run("click btnBossProcess");
        string shown = Output;
        Assert.Contains("percentDone: 5/5", shown);
        Assert.Contains("percentDone: 1/3", shown);
        Assert.Null(Host.Find<Button>("Summon0"));
        Run("send \"Boss Popup(Clone)\" PressCancel");
        // Three more fish finish boss 0; the extra fish 1 counts toward boss 1's first
        // requirement, and summoning boss 0 then clears that count.
        foreach (int fish in new[] { 1, 1, 2 }) Fish.UpdateBossProcess(fish);
        Assert.Equal(State.COMPLETED, Fish.bossList[0].stateTask);
        Assert.Equal(1, Fish.bossList[1].listBossRequire[0].percentDone);

        Run("click btnBossProcess", "click Summon0");
        Assert.True(Fish.stopCreate);
        Assert.Equal(0, Fish.bossList[1].listBossRequire[0].percentDone);
        Assert.Contains("+ Loading Boss Popup(Clone)", Output);
        // 25 seconds covers the loading popup. The boss then shows 3000 health, the boss button
        // opens no popup, and the second audio source plays the boss music.
        Run("wait 25");
        BossView boss = Boss(0);
        Assert.True(UI.healBossBar.activeSelf);
        Assert.Contains("txtHealBoss: 3000", Output);
        Run("click btnBossProcess");
        Assert.Null(Host.Find<BossPopup>("Boss Popup(Clone)"));
        Assert.Same(SoundManager.Instance.bgBoss, SoundManager.Instance.GetComponents<AudioSource>()[1].clip);
        // Half a second later the boss has moved, but its x stays within ±5.1.
        float x = boss.transform.position.x;
        Run("wait 0.5");
        Assert.NotEqual(x, boss.transform.position.x);
        Assert.InRange(boss.transform.position.x, -5.1f, 5.1f);

        // From 1000 coins, a bullet on the player costs 100; with the armour up it costs nothing
        // and the bullet stops.
        Run("touch BossBullet0(Clone) Player");
        Assert.Equal(900, Coins);
        PlayerController.Instance.CallAmorEffectFairy();
        Run("wait 2", "touch BossBullet0(Clone) Amor");
        Assert.Equal(900, Coins);
        Assert.Equal(Vector2.zero, Host.Find<BulletBoss>("BossBullet0(Clone)").GetComponent<Rigidbody2D>().velocity);

        // 500 damage leaves 2500. 5000 kills the boss: 900 + 30000 gives 30900 coins, with 1 to 3
        // cracks and a message whose amount is in N0 format.
        boss.CaculateHeathyOfBoss(500);
        Assert.Contains("txtHealBoss: 2500", Output);
        boss.CaculateHeathyOfBoss(5000);
        Run("wait 0.1");
        Assert.Equal(30900, Coins);
        Assert.InRange(CoinManager.Instance.Cracks, 1, 3);
        Assert.Contains("Bạn đã nhận được " + 30000f.ToString("N0") + " coin", Output);
        Assert.False(boss.gameObject.activeSelf);
        Assert.False(UI.countDownTxt.transform.parent.gameObject.activeSelf);
        // Closing the reward popup lets fish spawn again and makes the boss button work.
        Run("click Button1");
        Assert.False(Fish.stopCreate);
        Assert.True(UI.btnBossProcess.interactable);
    }

    [Fact]
    public void ABossNotKilledPaysForTheShotsInTheTutorialElse20000AndEndsTheTutorial()
    {
        LogIn();
        Run("send UIManager StartGame");
        BossManager.Instance.SummonBoss(0);
        // Ten hits of 1 don't kill boss 0; after 32 seconds it leaves and, in the tutorial, pays
        // 11 coins.
        for (int i = 0; i < 10; i++) Boss(0).CaculateHeathyOfBoss(1);
        Run("wait 32");
        Assert.Equal(11, Coins);
        Assert.Null(Boss(0));
        Run("click Button1");
        Start();
        // A restart and this run of menu steps ends the tutorial. After that an unkilled boss pays
        // 20000 (20011), and leaving to the menu mid-fight pays 20000 more (40011).
        Run("click StartButton", "wait 0.1", "send UIManager StartGame", "click backBtn", "click Button2", "send UIManager StartGame");
        Assert.False(TutorialManager.instance.isTut);
        BossManager.Instance.SummonBoss(1);
        Run("wait 1");
        Assert.NotNull(Boss(1));
        Run("wait 31");
        Assert.Equal(20011, Coins);
        Assert.Contains("Bạn đã nhận được 20000 coin", Output);
        Run("click Button1");
        BossManager.Instance.SummonBoss(2);
        Run("send UIManager PressBackToMenu", "click Button2", "wait 1.1");
        Assert.Null(Boss(2));
        Assert.Equal(40011, Coins);
    }

    [Fact]
    public void ABossSummonedAgainStartsAtFullHealthAndTheMessageSaysWhatIsPaid()
    {
        LogIn();
        // The 11-coin pay for an unkilled boss shows in the message; after a kill, a new summon
        // starts again at the full 3000.
        BossManager.Instance.SummonBoss(0);
        for (int i = 0; i < 10; i++) Boss(0).CaculateHeathyOfBoss(1);
        Run("wait 32");
        Assert.Contains("Bạn đã nhận được 11 coin", Output);
        BossManager.Instance.SummonBoss(0);
        Boss(0).CaculateHeathyOfBoss(5000);
        Run("wait 0.1");
        BossManager.Instance.SummonBoss(0);
        Assert.Equal(3000f, Boss(0).healthy);
    }

    [Fact]
    public void QuestsAdvanceTowardsTheirRewardWhichIsPaidOnce()
    {
        LogIn();
        // The quest popup lists 11 task rows and a time left as HH:MM:SS; closing it empties
        // currentTaskList.
        Run("send UIManager PressQuest", "wait 1.1");
        string shown = Output;
        Assert.Equal(11, Regex.Matches(shown, @"\+ TaskRow\(Clone\)").Count);
        Assert.Matches(@"timeTxt: \d\dH:\d\d:\d\d", shown);
        Run("send \"Task Popup(Clone)\" PressCancel");
        Assert.Empty(Fish.currentTaskList);
        // Output is read and dropped before the 1.5 second wait, and the wait's lines hold five
        // timeTxt updates.
        Run("send UIManager PressQuest", "send \"Task Popup(Clone)\" PressCancel", "send UIManager PressQuest");
        _ = Output;
        Run("wait 1.5", "send \"Task Popup(Clone)\" PressCancel");
        Assert.Equal(5, Regex.Matches(Output, "timeTxt: ").Count);

        // Ten story updates with fish 0 fill the first quest, which later shows as 10/10.
        for (int i = 0; i < 10; i++) Fish.UpdateTaskStory(new[] { 0 });
        // A gun task counts only while currentGun equals its idGunRequire. The daily task gets 2,
        // from UpdateTaskDaily and UpdateTask; the gun task stays at 0 until the gun is switched;
        // the progress is saved under KEY_TASK.
        Task daily = Fish.currentTaskListSaved.First(t => t.gunRequire), gun = Fish.currentTaskListSaved.Last(t => t.gunRequire);
        Fish.currentGun = daily.idGunRequire;
        Fish.UpdateTaskDaily(daily.id);
        Fish.UpdateTask(daily.id);
        Fish.UpdateTaskDaily(new[] { gun.id });
        Assert.Equal(2, daily.percentDone);
        Assert.Equal(0, gun.percentDone);
        Fish.currentGun = gun.idGunRequire;
        Fish.UpdateTaskDaily(gun.id);
        Assert.Equal(1, gun.percentDone);
        Assert.Contains("\"percentDone\":1", PlayerPrefs.GetString(KEY.KEY_TASK));

        Run("send UIManager PressQuest");
        Assert.Contains("percentTxt: 10/10", Output);
        // Two reward clicks pay 1000 once and mark the quest REWARDED in KEY_ALLTASK, and after
        // reopening no reward button is shown.
        Run("click rewardBtn", "click rewardBtn");
        Assert.Equal(1000, Coins);
        Assert.Contains("coinTxt: 1000", Output);
        Assert.Equal(State.REWARDED, JsonUtility.FromJson<TaskList>(PlayerPrefs.GetString(KEY.KEY_ALLTASK)).taskList[0].stateTask);
        Run("send \"Task Popup(Clone)\" PressCancel", "send UIManager PressQuest");
        Assert.Null(Host.Find<Button>("rewardBtn"));
    }

    [Fact]
    public void ADailyListSavedOnAnEarlierDayIsReplacedByFiveNewOnes()
    {
        LogIn();
        Fish.UpdateTaskDaily(Fish.currentTaskListSaved[0].id);
        TaskList saved = JsonUtility.FromJson<TaskList>(PlayerPrefs.GetString(KEY.KEY_TASK));
        DateTime yesterday = DateTime.Now.AddDays(-1);
        // Dates every saved daily task to yesterday. The next start then replaces the list with
        // five distinct tasks dated today with no progress, and saves them.
        saved.taskList.ForEach(t => (t.day, t.month, t.year) = (yesterday.Day, yesterday.Month, yesterday.Year));
        PlayerPrefs.SetString(KEY.KEY_TASK, JsonUtility.ToJson(saved));

        Start();
        Run("click StartButton", "wait 0.1");
        Assert.Equal(5, Fish.currentTaskListSaved.Select(t => t.id).Distinct().Count());
        Assert.All(Fish.currentTaskListSaved, t => Assert.Equal((DateTime.Now.Day, 0), (t.day, t.percentDone)));
        Assert.Equal(DateTime.Now.Day, JsonUtility.FromJson<TaskList>(PlayerPrefs.GetString(KEY.KEY_TASK)).taskList[0].day);
    }

    [Fact]
    public void ADailyRewardIsPaidOnceAcrossARestart()
    {
        LogIn();
        // Fills the first daily task that needs no gun and takes its reward; after a restart no
        // reward button is offered again.
        Task daily = Fish.currentTaskListSaved.First(t => !t.gunRequire);
        for (int i = 0; i < daily.requirementFish; i++) Fish.UpdateTaskDaily(daily.id);
        Run("send UIManager PressQuest", "click rewardBtn", "send \"Task Popup(Clone)\" PressCancel");
        Start();
        Run("click StartButton", "wait 0.1", "send UIManager PressQuest");
        Assert.Null(Host.Find<Button>("rewardBtn"));
    }
}
