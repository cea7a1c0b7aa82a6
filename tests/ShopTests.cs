// Jobs 14-16, 18, 19 (daily and lucky spins, diamonds for gold, weapon store, store manager) and
// the rules they rest on.
using System.Linq;
using Unicorn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// Both shortcuts read the singleton on each use, so after a restart the tests see the new
    /// run's managers and not the old ones.
    /// </summary>
    private static CoinManager Coins => CoinManager.Instance;
    private static StoreUIManager Store => StoreUIManager.Instance;

    // Presses a button of the store's weapon card as the player would; a hidden button cannot be found.
    private static void PressCard(int card, string button)
    {
        // The card list is found under the store popup's content transform, so the store must be
        // open before this is called.
        Transform content = Host.Find<StorePopup>("Store Popup(Clone)").GetComponent<StorePopup>().content;
        // The card index is the child position under content. First throws if no button of that
        // name is found, which fails the test.
        content.GetChild(card).GetComponentsInChildren<Button>().First(b => b.name == button).onClick.Invoke();
    }

    [Fact]
    public void DailySpinRollsATicketForTheSliceAndTheVideoGivesAnother()
    {
        LogIn();
        Run("send UIManager PressSpinLucky", "wait 1");
        string shown = Output;
        // The countdown text is read one second after the popup opens; it shows 59:59 and one
        // ticket.
        Assert.Contains("txtNumCountDown: 59:59", shown);
        Assert.Contains("txtTicket: Lượt quay : 1", shown);

        // Touching the pointer to a slice fixes which slice pays. Here slice Daily3 gives 2 boss
        // cracks and uses the only ticket.
        Run("touch SpinPointer Daily3", "click spinButton", "wait 3");
        shown = Output;
        Assert.Contains("contentTxt: Bạn Nhận Được 2 Mảnh Hồn BOSS", shown);
        Assert.Contains("crackTxt: 2", shown);
        Assert.Contains("txtTicket: Lượt quay : 0", shown);
        Assert.Equal(2, Coins.Cracks);

        // With no tickets left, the spin button answers with a message and does not roll. Watching
        // the ad then gives one more ticket.
        Run("click Button1", "send UIManager PressSpinLucky", "click spinButton");
        Assert.Contains("contentTxt: Bạn đã hết lượt quay hôm nay.", Output);
        Run("click Button1", "send \"Daily Spin Popup(Clone)\" ShowUnityAds");
        shown = Output;
        Assert.Contains("contentTxt: Bạn đã nhận thêm 1 lượt quay miễn phí!", shown);
        Assert.Contains("txtTicket: Lượt quay : 1", shown);
    }

    [Fact]
    public void DailySpinCountdownEndsInATicketAndTheLastRollStartsItAgain()
    {
        LogIn();
        Run("send UIManager PressSpinLucky");
        // Shortening the countdown to one second lets a 1.1 second wait finish it. The finished
        // countdown adds a second ticket.
        FishManager.Instance.timeSpinDaily = 1f;
        Run("wait 1.1");
        string shown = Output;
        Assert.Contains("txtTicket: Lượt quay : 2", shown);
        // Several countdown lines are printed while waiting, so only the last one is checked for
        // 00:00.
        Assert.EndsWith("txtNumCountDown: 00:00", shown.Split('\n').Last(l => l.StartsWith("txtNumCountDown")).Trim());

        // The first of the two rolls pays 1000 gold, and the stop flag is raised. The second roll
        // uses the last ticket, pays 5000 (6000 - 1000) and clears the flag.
        Run("touch SpinPointer Daily1", "click spinButton", "wait 3", "click Button1", "wait 1");
        Assert.True(FishManager.Instance.stop);
        Assert.Equal(1000, Coins.Coins);
        Run("send UIManager PressSpinLucky", "touch SpinPointer Daily9", "click spinButton", "wait 3", "click Button1", "wait 1");
        Assert.Equal(6000, Coins.Coins);
        Assert.False(FishManager.Instance.stop);
        Run("send UIManager PressSpinLucky", "wait 0.1");
        // Only the prefix 59:5 is matched because a second may already have passed when the text
        // is printed.
        Assert.Contains("txtNumCountDown: 59:5", Output);
    }

    [Fact]
    public void LuckySpinPaysTheSliceGold()
    {
        LogIn();
        Run("send UIManager PressMinigame", "touch SpinPointer Lucky2", "click spinButton", "wait 3");
        string shown = Output;
        Assert.Contains("contentTxt: Bạn Nhận Được 200 Vàng", shown);
        Assert.Contains("coinTxt: 200", shown);
        Assert.Equal(200, Coins.Coins);
        // Once the win is shown, the game is no longer paused.
        Assert.False(UIManager.Instance.isPaused);
    }

    [Fact]
    public void EachChargeOfferAsksThenTradesOrSaysDiamondsAreShort()
    {
        LogIn();
        // 1200 diamonds is exactly 100 + 200 + 400 + 500, the four offers' prices. After the loop
        // the diamonds are 0 and the gold is 2000 + 5000 + 11000 + 14000 = 32000.
        Coins.AddDiamons(1200);
        Run("send UIManager PressChargingGold");
        int gold = 0;
        foreach (var (offer, diamonds, coins) in new[] { (1, 100, 2000), (2, 200, 5000), (3, 400, 11000), (4, 500, 14000) })
        {
            // Output is read and dropped here, so the checks below look at what this pass's clicks
            // print.
            _ = Output;
            // Button1 on the question cancels: the gold must stay at the running total. Button2
            // accepts and pays the offer.
            Run("send \"Charge Popup(Clone)\" Btn" + offer + "Clicked", "click Button1");
            Assert.Contains("contentTxt: Dùng " + diamonds + " kim cương lấy " + coins + " vàng?", Output);
            Assert.Equal(gold, Coins.Coins);
            Run("send \"Charge Popup(Clone)\" Btn" + offer + "Clicked", "click Button2");
            Assert.Contains("contentTxt: Bạn nhận được " + coins + " vàng", Output);
            Run("click Button1");
            gold += coins;
            Assert.Contains("coinTxt: " + gold, Output);
        }
        Assert.Equal(0, Coins.Diamons);

        // With 0 diamonds left, the cheapest offer is refused and the 32000 gold is unchanged.
        Run("send \"Charge Popup(Clone)\" Btn1Clicked", "click Button2");
        Assert.Contains("contentTxt: Không đủ kim cương", Output);
        Assert.Equal(32000, Coins.Coins);
    }

    [Fact]
    public void StoreCardsBuyTheNextWeaponAndOpenItsUpgrade()
    {
        LogIn();
        Coins.AddCoins(5000);
        Coins.AddDiamons(150);
        Run("send UIManager PressStore", "wait 0.1");
        string shown = Output;
        // The store shows six weapon cards, each counted by its own "+ WeaponItem(Clone)" line.
        Assert.Equal(6, shown.Split('\n').Count(l => l.Trim() == "+ WeaponItem(Clone)"));
        Assert.Contains("goldValue: 5000", shown);
        Assert.Contains("crackValue: 25", shown);
        Assert.Contains("powerTXT: 0/20", shown);

        // 5000 gold buys card 1 and 150 diamonds buy card 2, which leaves both counts at 0. Weapon
        // 0 is already unlocked, so weapons 0 to 2 are unlocked and 3 is not.
        PressCard(1, "coinBtn");
        PressCard(2, "diamondBtn");
        Assert.Equal(new[] { 0, 0 }, new[] { Coins.Coins, Coins.Diamons });
        Assert.Equal(new[] { true, true, true, false }, FishManager.Instance.listWeapon.Take(4).Select(w => w.unlockState));
        Assert.Equal(2, Output.Split('\n').Count(l => l.Trim() == "powerTXT: 0/20"));

        // Card 3 is refused for lack of gold. Card 4 is refused because the weapon before it is
        // still locked, and its 10 cracks are not taken.
        PressCard(3, "coinBtn");
        Assert.Contains("contentTxt: Bạn không đủ vàng để mua!", Output);
        Run("click Button1");
        Coins.AddCracks(10);
        PressCard(4, "crackBtn");
        Assert.Contains("contentTxt: Bạn phải mở khóa Gun 4 trước", Output);
        Assert.Equal(10, Coins.Cracks);
        Run("click Button1");

        // The upgrade button selects weapon 1 and opens the upgrade popup with weapon 1's prices.
        // Its speed slider goes up to 9.
        PressCard(1, "upgradeBtn");
        Run("wait 0.1");
        shown = Output;
        Assert.Contains("+ Upgrade Popup(Clone)", shown);
        Assert.Contains("coinDmg: 2000", shown);
        Assert.Equal(1, Store.selectedWeapon.id);
        Assert.Equal(9f, Host.Find<UpgradeController>("Upgrade").GetComponent<UpgradeController>().speed_sld.maxValue);
    }

    [Fact]
    public void StoreChecksThePriceBeforeTheOrderAndKeepsWhatWasBought()
    {
        LogIn();
        Coins.AddCracks(9);
        Run("send UIManager PressStore");
        // With 9 cracks, card 4 is refused for its price even though earlier weapons are also
        // locked, so the price is checked first.
        PressCard(4, "crackBtn");
        Assert.Contains("contentTxt: Bạn không đủ mảnh hồn boss để mua!", Output);
        Run("click Button1");
        Coins.AddCoins(60000);
        // With enough gold, card 3 is still refused for order and nothing is charged.
        PressCard(3, "coinBtn");
        Assert.Contains("contentTxt: Bạn phải mở khóa Gun 3 trước", Output);
        Run("click Button1");
        Assert.Equal(60000, Coins.Coins);

        // Cards 1 to 3 together cost exactly 60000 gold, and card 4 costs 10 cracks. Both counts
        // end at 0.
        PressCard(1, "coinBtn");
        PressCard(2, "coinBtn");
        PressCard(3, "coinBtn");
        Coins.AddCracks(1);
        PressCard(4, "crackBtn");
        Assert.Equal(new[] { 0, 0 }, new[] { Coins.Coins, Coins.Cracks });

        // After quitting and starting again, five of the six weapons are still unlocked. The store
        // shows five cards at power 0/20.
        Run("quit");
        Start();
        Run("click StartButton", "wait 0.1");
        _ = Output;
        Run("send UIManager PressStore");
        Assert.Equal(new[] { true, true, true, true, true, false }, FishManager.Instance.listWeapon.Select(w => w.unlockState));
        Assert.Equal(5, Output.Split('\n').Count(l => l.Trim() == "powerTXT: 0/20"));
    }

    [Fact]
    public void StoreManagerUnlocksAndUpgradesTheChosenWeapon()
    {
        LogIn();
        // Weapon 1 is shown locked, with an unlock price of 5000 coins.
        Run("send StoreUIManager ShowWeaponInformation 1");
        Assert.Contains("unlockBtn: Coin: 5000", Output);
        // 7000 gold pays the 5000 unlock and one 2000 power upgrade. 16 diamonds pay one speed
        // upgrade. Both counts then end at 0.
        Coins.AddCoins(7000);
        Coins.AddDiamons(16);
        Run("send StoreUIManager Unlock", "send StoreUIManager ShowWeaponInformation 1");
        Assert.True(Store.selectedWeapon.unlocked);
        Assert.True(Store.upgradePanel.activeSelf);
        Assert.Contains("damageLevelTxt: \tCoin: 2000\n\tDiamond: 20\n", Output);

        Run("send StoreUIManager CoinUpgradePower", "send StoreUIManager DiamondUpgradeSpeed");
        Assert.Equal(new[] { 1, 1 }, new[] { Store.selectedWeapon.powerLevel, Store.selectedWeapon.speedLevel });
        Assert.Equal(new[] { 1f, 1f }, new[] { Store.powerSlider.value, Store.speedSlider.value });
        Assert.Equal(new[] { 0, 0 }, new[] { Coins.Coins, Coins.Diamons });

        // Opening the upgrade screen from the main UI selects weapon 0, whose prices are 1000 gold
        // for damage and 8 diamonds for speed.
        Run("send UIManager PressUpgrade", "wait 0.1");
        string shown = Output;
        Assert.Contains("+ Upgrade Popup(Clone)", shown);
        Assert.Contains("coinDmg: 1000", shown);
        Assert.Contains("diamondSpeed: 8", shown);
        Assert.Equal(0, Store.selectedWeapon.id);
    }

    [Fact]
    public void StoreUnlocksAndUpgradesAreKeptForTheNextRun()
    {
        LogIn();
        // 5000 unlocks weapon 1 and 20 × 2000 pays 20 power upgrades, reaching the cap. 800
        // diamonds unlock fairy 8.
        Coins.AddCoins(5000 + 20 * 2000);
        Coins.AddDiamons(800);
        Run("send StoreUIManager ShowWeaponInformation 1", "send StoreUIManager Unlock");
        Run(Enumerable.Repeat("send StoreUIManager CoinUpgradePower", 20).ToArray());
        Run("send StoreUIManager ShowFairyInformation 8", "send StoreUIManager Unlock", "quit");

        Start();
        Run("click StartButton", "wait 0.1");
        // In the new run, the 2000 extra gold is not spent: power stays at the cap of 20, and
        // fairy 8 stays unlocked, so its unlock button is off.
        Coins.AddCoins(2000);
        Run("send StoreUIManager ShowWeaponInformation 1", "send StoreUIManager CoinUpgradePower");
        Assert.True(Store.upgradePanel.activeSelf);
        Assert.Equal(20f, Store.powerSlider.value);
        Assert.Equal(2000, Coins.Coins);
        Run("send StoreUIManager ShowFairyInformation 8");
        Assert.False(Store.unlockBtn.interactable);
    }

    [Fact]
    public void StoreManagerPaysEachWayOnceAndStopsAtTheCaps()
    {
        LogIn();
        // Weapon 4 unlocks for 10 cracks, leaving 1 of the 11. Its crack upgrade button is shown
        // instead of the coin and diamond panel, and one crack does not raise its power.
        Coins.AddCracks(11);
        Run("send StoreUIManager ShowWeaponInformation 4");
        Assert.Contains("unlockBtn: Crack: 10", Output);
        Run("send StoreUIManager Unlock", "send StoreUIManager ShowWeaponInformation 4");
        Assert.Equal(1, Coins.Cracks);
        Assert.True(Store.crackUpgradePowerBtn.activeSelf);
        Assert.False(Store.upgradePowerButtonPanel.activeSelf);
        Run("send StoreUIManager CrackUpgradePower");
        Assert.Equal(0, Store.selectedWeapon.powerLevel);

        Coins.AddCoins(1000000);
        // The extra presses beyond the caps charge nothing: 21 power presses stop at 20 and 11
        // speed presses stop at 10. The gold left is 1000000 - 20 × 5000 - 10 × 4000 = 860000.
        Run(Enumerable.Repeat("send StoreUIManager CoinUpgradePower", 21).Concat(Enumerable.Repeat("send StoreUIManager CoinUpgradeSpeed", 11)).ToArray());
        Assert.Equal(new[] { 20, 10 }, new[] { Store.selectedWeapon.powerLevel, Store.selectedWeapon.speedLevel });
        Assert.Equal(1000000 - 20 * 5000 - 10 * 4000, Coins.Coins);

        // Removing all but 50000 gold leaves a known amount for the fairy checks.
        Coins.RemoveCoins(Coins.Coins - 50000);
        Run("send StoreUIManager ShowFairyInformation 8");
        Assert.Contains("unlockBtn: Diamond: 800", Output);
        // With no diamonds, the 800 diamond unlock fails and the button stays usable. After 800
        // diamonds are added, it succeeds and the button turns off.
        Run("send StoreUIManager Unlock", "send StoreUIManager ShowFairyInformation 8");
        Assert.True(Store.unlockBtn.interactable);
        Coins.AddDiamons(800);
        Run("send StoreUIManager Unlock", "send StoreUIManager ShowFairyInformation 8");
        Assert.False(Store.unlockBtn.interactable);
        // Fairy 4 costs 20000 gold. Pressing unlock twice charges it once, leaving 30000.
        Run("send StoreUIManager ShowFairyInformation 4", "send StoreUIManager Unlock", "send StoreUIManager Unlock");
        Assert.Equal(new[] { 0, 30000 }, new[] { Coins.Diamons, Coins.Coins });
    }
}
