// Jobs 5, 17, 22, 23, 24: the server values, recharge, video reward, rating and SMS packs.
using Unicorn;
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
    /// <summary>
    /// The token that LogIn left in PlayerPrefs, read fresh on each use.
    /// </summary>
    string Token { get { return PlayerPrefs.GetString("key_token"); } }

    [Fact]
    public void BackExitPauseAndQuitPostTheValues()
    {
        LogIn();
        // Each of the four events below posts these pending amounts again, so server gold climbs
        // 5, 10, 15, 20. Read polls because the game sends the posts without waiting for an
        // answer.
        WebService.instance.amountAddCoin = 5;
        WebService.instance.amountAddDiamond = 2;
        WebService.instance.amoundAddCrack = 1;
        Run("send UIManager PressBackToMenu");
        Assert.Equal(5, ServerValues.Read(ServerUrl, Token, "gold", 5));
        Assert.Equal(2, ServerValues.Read(ServerUrl, Token, "diamond", 2));
        Assert.Equal(1, ServerValues.Read(ServerUrl, Token, "crack", 1));
        Run("send UIManager PressExitGame");
        Assert.Equal(10, ServerValues.Read(ServerUrl, Token, "gold", 10));
        Run("send WebService OnApplicationPause true");
        Assert.Equal(15, ServerValues.Read(ServerUrl, Token, "gold", 15));
        Run("quit");
        Assert.Equal(20, ServerValues.Read(ServerUrl, Token, "gold", 20));
    }

    [Fact]
    public void KeyIPostsAGoldIncreaseAddedToTheCoinsWhenTheServerAnswersInADevelopmentBuildOnly()
    {
        LogIn();
        Run("key I", "wait 0.1");
        Assert.Equal(0, CoinManager.Instance.Coins);
        Assert.Equal(0, ServerValues.Values(ServerUrl, Token).GetProperty("gold").GetInt32());
        // Reads Output only to clear the buffer before the development run.
        _ = Output;
        System.Environment.SetEnvironmentVariable("DEVELOPMENT_BUILD", "1");
        try
        {
            Run("key I", "wait 0.1");
        }
        finally
        {
            // Cleared in finally because environment variables are process-wide, and the next test
            // runs in the same process.
            System.Environment.SetEnvironmentVariable("DEVELOPMENT_BUILD", null);
        }
        // In a development build the same key gives 8000000 both locally and on the server.
        Assert.Contains("coinTxt: 8000000", Output);
        Assert.Equal(8000000, CoinManager.Instance.Coins);
        Assert.Equal(8000000, ServerValues.Values(ServerUrl, Token).GetProperty("gold").GetInt32());
    }

    [Fact]
    public void PushValueForUserPushPriceAndResetMineValueItemReachTheServer()
    {
        LogIn();
        ServerValues.Add(ServerUrl, Token, 42);
        _ = Output;
        WebService.instance.PushValueForUser("increase", 5, "gold");
        Run("wait 0.1");
        // 42 from Add plus the pushed 5 gives 47.
        Assert.Equal(47, ServerValues.Read(ServerUrl, Token, "gold", 47));
        WebService.instance.PushPrice();
        Run("wait 0.1");
        string output = Output;
        // PushPrice is expected to print two status lines; the pattern counts any three-digit code
        // from 100 to 599.
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(output, "Status Code: [1-5][0-9][0-9]").Count);
        WebService.instance.ResetMineValueItem();
        // Compared with no wait, so ResetMineValueItem must leave myValue equal to the server's
        // gold by the time it returns.
        Assert.Equal(ServerValues.Values(ServerUrl, Token).GetProperty("gold").GetInt32(), WebService.instance.myValue.gold);
    }

    [Fact]
    public void RechargeOffSaysBeingBuilt()
    {
        LogIn();
        GameConfig.Instance.isActiveRecharge = false;
        Run("send UIManager PressRecharge");
        string output = Output;
        Assert.Contains("contentTxt: Tính năng đang xây dựng", output);
        Assert.DoesNotContain("+ Recharge Popup(Clone)", output);
    }

    [Fact]
    public void RechargePopupCardsAreUnpaidWebChargingReadsTheServerSmsMenusOpenTheUserPage()
    {
        string phone = "09" + new System.Random().Next(10000000, 99999999);
        LogIn(phone);
        ServerValues.Add(ServerUrl, Token, 42);
        CoinManager.Instance.AddCoins(100);
        // Both purchase buttons print "not paid" and leave the 100 coins untouched.
        Run("send UIManager PressRecharge", "send \"Recharge Popup(Clone)\" BuyWithOneDolar", "send \"Recharge Popup(Clone)\" BuyWithSixDolar");
        string output = Output;
        Assert.Contains("+ Recharge Popup(Clone)", output);
        Assert.Contains("Purchase of 1$ pack was not paid", output);
        Assert.Contains("Purchase of 6$ pack was not paid", output);
        Assert.Equal(100, CoinManager.Instance.Coins);

        Run("send \"Recharge Popup(Clone)\" OpenWebCharging");
        Assert.Contains("open URL: http://charging.example/login", Output);
        // Opening web charging loads the server values into tempValue: the 42 gold set by Add.
        Assert.Equal(42, WebService.instance.tempValue.gold);

        Run("send \"Recharge Popup(Clone)\" PressMobi", "send \"Recharge Popup(Clone)\" PressSmsMobi2");
        Assert.Contains("open URL: http://charging.example/user/" + phone, Output);
        RechargePopup popup = Host.Find<RechargePopup>("Recharge Popup(Clone)").GetComponent<RechargePopup>();
        Assert.True(popup.mobiContent.activeSelf);
        // The SMS menu opens the page for this account's phone and switches the popup from mainSms
        // to mobiContent.
        Assert.False(popup.mainSms.activeSelf);
    }

    [Fact]
    public void VideoRewardPaysAfterTheConfirmAndOfflineShowsAMessage()
    {
        LogIn();
        // Button1 declines the video, so no coins are paid; Button2 accepts it and pays 500.
        Run("send UIManager PressVideoReward", "click Button1");
        Assert.Equal(0, CoinManager.Instance.Coins);
        Run("send UIManager PressVideoReward");
        Assert.Contains("contentTxt: Xem video để nhận thưởng?", Output);
        Run("click Button2");
        Assert.Contains("contentTxt: Bạn đã nhận được 500 gold!", Output);
        Assert.Equal(500, CoinManager.Instance.Coins);

        // The reward still pays after RestartGame, reaching 1000.
        Run("click Button1", "send UIManager RestartGame", "wait 1", "send UIManager PressVideoReward", "click Button2");
        Assert.Equal(1000, CoinManager.Instance.Coins);

        int coins = CoinManager.Instance.Coins;
        Run("click Button1", "offline", "send UIManager PressVideoReward");
        Assert.Contains("contentTxt: Không có kết nối mạng.", Output);
        Run("click Button1");
        Assert.Equal(coins, CoinManager.Instance.Coins);
        // Offline, dismissing the message pays nothing and leaves the game unpaused.
        Assert.False(UIManager.Instance.isPaused);
    }

    [Fact]
    public void AdmobSettingInterstitialReloadsAfterShowingAndItsVideoPays()
    {
        LogIn();
        _ = Output;
        AdmobSetting.instance.showinterstitial();
        // Shown twice: the output must hold both the opened event and a new loaded event.
        AdmobSetting.instance.showinterstitial();
        string output = Output;
        Assert.Contains("HandleInterstitialOpened event received", output);
        Assert.Contains("HandleInterstitialLoaded event received.", output);
        int coins = CoinManager.Instance.Coins;
        AdmobSetting.instance.showRV();
        Assert.Contains("1rewarded", Output);
        Assert.Equal(coins + 500, CoinManager.Instance.Coins);
        Run("send UIManager PressSpinLucky");
        int tickets = FishManager.Instance.taskSystem.numDailyGift;
        AdmobSetting.instance.UnityAdsShowVideo();
        // After the spin popup is opened, the video adds one daily gift ticket.
        Assert.Equal(tickets + 1, FishManager.Instance.taskSystem.numDailyGift);
    }

    [Fact]
    public void RateAppOpensTheMarketOnlyAfterTheConfirm()
    {
        LogIn();
        // Declining opens nothing; only Button2 opens the market URL.
        Run("send UIManager RateApp", "click Button1");
        Assert.DoesNotContain("open URL:", Output);
        Run("send UIManager RateApp", "click Button2");
        Assert.Contains("open URL: market://details?id=YOUR_APP_ID", Output);
    }

    [Fact]
    public void SmsPackAsksWithThePacksCoins()
    {
        LogIn();
        Run("send PopupManager ShowPopup SMS");
        // Sets pack 3 on the popup; its confirm message is expected to name 500 coins.
        Host.Find<SMSPopup>("SMS Popup(Clone)").GetComponent<SMSPopup>().numSMS = 3;
        Run("send \"SMS Popup(Clone)\" ShowMessageBox");
        Assert.Contains("contentTxt: Bạn có chắc chắn mua coin với 500 không?", Output);
    }
}
