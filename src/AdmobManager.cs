using UnityEngine;
using UnityEngine.UI;
using System;

using GoogleMobileAds.Api;
using Unicorn;
using UnityEngine.Advertisements;

public class AdmobManager : MonoBehaviour
{
    public static AdmobManager instance;
    private RewardBasedVideoAd rewardBasedVideoAd;
    public Button show,showInGame;
    public int coinAdd;
    public string VideoReward_ADUnity_ID;
    [Header("Android")]
    public string androidAdUnitId;
    public string androidAppId;
    [Header("IOS")]
    public string iosAdUnitId;
    public string iosAppId;
    private int timeDelay = 90;

    private ButtonOption btnOk;
    
    private int currentTime;
    private bool canShow;
    #region Reward Video Ads
    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        #if UNITY_ANDROID || UNITY_STANDALONE
        string appId = "ca-app-pub-0000000000000000~0000000000";
        #elif UNITY_IPHONE
            string appId = iosAppId;
        #else
            string appId = androidAppId;
        #endif
        MobileAds.Initialize(appId);
        Reset();
    }
    public void Reset()
    {

        rewardBasedVideoAd = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        rewardBasedVideoAd.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.

        rewardBasedVideoAd.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideoAd.OnAdOpening += this.HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideoAd.OnAdStarted += this.HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideoAd.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideoAd.OnAdClosed += this.HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideoAd.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

        RequestRewardBasedVideo();
    }
    // The video ad outlives the scene: its handlers go with this manager.
    void OnDestroy()
    {
        RewardBasedVideoAd.Instance.OnAdLoaded -= this.HandleRewardBasedVideoLoaded;
        RewardBasedVideoAd.Instance.OnAdFailedToLoad -= this.HandleRewardBasedVideoFailedToLoad;
        RewardBasedVideoAd.Instance.OnAdOpening -= this.HandleRewardBasedVideoOpened;
        RewardBasedVideoAd.Instance.OnAdStarted -= this.HandleRewardBasedVideoStarted;
        RewardBasedVideoAd.Instance.OnAdRewarded -= this.HandleRewardBasedVideoRewarded;
        RewardBasedVideoAd.Instance.OnAdClosed -= this.HandleRewardBasedVideoClosed;
        RewardBasedVideoAd.Instance.OnAdLeavingApplication -= this.HandleRewardBasedVideoLeftApplication;
    }
    public void ShowRewardBasedAd()
    {
        if (rewardBasedVideoAd.IsLoaded())
        {
            rewardBasedVideoAd.Show();
        }
        else
        {
            btnOk = new ButtonOption();
            //show alertpopup there is no ad availaible)
            if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
            {
                btnOk.ButtonName = "Đã hiểu";
            }
            else
            {
                btnOk.ButtonName = "OK";
            }
            btnOk.ButtonOnClick = () =>
            {
                RequestRewardBasedVideo();
                PopupManager.Instance.HidePopup();
            };
            if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
            {
                PopupManager.Instance.MessageBox("Thông Báo", "Hiện chưa có video quảng cáo. Vui lòng quay lại sau.", new ButtonOption[] { btnOk });
            }
            else
            {
                PopupManager.Instance.MessageBox("Announcement", "Video is not ready. Please comeback after minutes.", new ButtonOption[] { btnOk });
            }
        }
    }

    public void UnityAdsShowVideo()
    {
        ShowOptions showOptions = new ShowOptions();
        showOptions.resultCallback = HandleShowResultUnity;
        int index = UnityEngine.Random.Range(0, 2);
        Advertisement.Show(VideoReward_ADUnity_ID, showOptions);
    }

    void HandleShowResultUnity(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {

            FishManager.Instance.taskSystem.numDailyGift += 1;
            FishManager.Instance.SaveAllTask();
            var dailySpinPopup = GameObject.FindGameObjectWithTag("DailySpin").GetComponent<DailySpinPopup>();
            dailySpinPopup.LoadTicket();

            btnOk = new ButtonOption();
            if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
            {
                btnOk.ButtonName = "Đã hiểu";
            }
            else
            {
                btnOk.ButtonName = "OK";
            }
            btnOk.ButtonOnClick = () =>
            {
                PopupManager.Instance.HidePopup();
            };
            if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
            {
                PopupManager.Instance.MessageBox("Thông Báo", "Bạn đã nhận thêm 1 lượt quay miễn phí!", new ButtonOption[] { btnOk });
            }
            else
            {
                PopupManager.Instance.MessageBox("Announcement", "You have got 1 ticket for dailyspin!", new ButtonOption[] { btnOk });
            }
        }

        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        }

        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
            btnOk = new ButtonOption();
            //show alertpopup there is no ad availaible)
            if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
            {
                btnOk.ButtonName = "Đã hiểu";
            }
            else
            {
                btnOk.ButtonName = "OK";
            }
            btnOk.ButtonOnClick = () =>
            {
                PopupManager.Instance.HidePopup();
            };
            if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
            {
                PopupManager.Instance.MessageBox("Thông Báo", "Hiện chưa có video quảng cáo. Vui lòng quay lại sau.", new ButtonOption[] { btnOk });
            }
            else
            {
                PopupManager.Instance.MessageBox("Announcement", "Video is not ready. Please comeback after minutes.", new ButtonOption[] { btnOk });
            }
        }
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
      
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
      
        RequestRewardBasedVideo();
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        
    }
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        Unicorn.CoinManager.Instance.AddCoins(coinAdd);

        btnOk = new ButtonOption();
        if (LanguageManager.instance.language == LANGUAGE.ENGLISH)
        {
            btnOk.ButtonName = "OK";
        }
        else
        {
            btnOk.ButtonName = "Đã hiểu";
        }
        btnOk.ButtonOnClick = () =>
        {
            PopupManager.Instance.HidePopup();
        };
        if (LanguageManager.instance.language == LANGUAGE.VIETNAMESE)
        {
            PopupManager.Instance.MessageBox("Thông Báo", "Bạn đã nhận được " + coinAdd + " gold!", new ButtonOption[] { btnOk });
        }
        else
        {
            PopupManager.Instance.MessageBox("Notification", "You have got " + coinAdd + " gold!", new ButtonOption[] { btnOk });
        }



        UIManager.Instance.coinTxt.text = CoinManager.Instance.Coins + "";
        RequestRewardBasedVideo();
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        
    }
    private void RequestRewardBasedVideo()
    {
        #if UNITY_ANDROID || UNITY_STANDALONE
        string adUnitId = "ca-app-pub-0000000000000000/0000000000";
        #elif UNITY_IPHONE
            string adUnitId = iosAdUnitId;
        #else
            string adUnitId ="unexpected_platform";
        #endif
        this.rewardBasedVideoAd.LoadAd(this.CreateAdRequest(), adUnitId);
    }
    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
            .AddKeyword("game")
            .SetGender(Gender.Male)
            .SetBirthday(new DateTime(1985, 1, 1))
            .TagForChildDirectedTreatment(false)
            .AddExtra("color_bg", "9B30FF")
            .Build();
    }
    #endregion
}
