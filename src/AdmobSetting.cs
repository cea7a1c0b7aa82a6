using System;
using GoogleMobileAds.Api;
using UnityEngine;
using Unicorn;
using UnityEngine.Advertisements;

#if UNITY_EDITOR
using UnityEditor;
#endif
public class AdmobSetting : MonoBehaviour
{
    public string VideoReward_ADUnity_ID;
    public int coinAdd;

    [Header("Admob Interstitial")]
    public string interstitial_Android;
    public string interstitial_IOS;

    [Header("Admob banner")]
    public string Banner_Android;
    public string Banner_IOS;

    [Header("Admob rewarded video")]
    public string Rv_Android;
    public string Rv_IOS;

    private InterstitialAd interstitial;
    private BannerView bannerView;
    private RewardBasedVideoAd rewardBasedVideo;
    private ButtonOption btnOk;
    private bool isRewarded;

    int count;
    public static AdmobSetting instance;
    // Start is called before the first frame update
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }
    void Start()
    {
        if (instance != this)
        {
            return;
        }
        reqestInterstitial();
        RequestRewardBasedVideo();
    }
    
    #region "Interstitial Ads"
    public void reqestInterstitial()
    {
       #if UNITY_ANDROID || UNITY_STANDALONE
        string adUnitId = interstitial_Android;
        #elif UNITY_IPHONE
            string adUnitId = interstitial_IOS;
        #else
            string adUnitId = "unexpected_platform";
        #endif

        // Initialize an InterstitialAd, in place of the one before.
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }
        this.interstitial = new InterstitialAd(adUnitId);

        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += HandleInterstitialOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    public  void showinterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
                      
            reqestInterstitial();
        }
    }
    #endregion
    #region "ban ads"
    public void RequestBanner()
    {
        #if UNITY_ANDROID || UNITY_STANDALONE
        string adUnitId = Banner_Android;
        #elif UNITY_IPHONE
            string adUnitId = Banner_IOS;
        #else
            string adUnitId = "unexpected_platform";
        #endif

        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        this.bannerView.LoadAd(request);
    }
    public void showBanner()
    {
        this.bannerView.Show();
    }
    public void hidebanner()
    {
        this.bannerView.Hide();
    }
    public void DestroyBanner()
    {
        this.bannerView.Destroy();
    }
    #endregion
    #region "Reward video"
    private void RequestRewardBasedVideo()
    {
        #if UNITY_ANDROID || UNITY_STANDALONE
        string adUnitId = Rv_Android;
        #elif UNITY_IPHONE
            string adUnitId = Rv_IOS;
        #else
            string adUnitId = "unexpected_platform";
        #endif
        if (rewardBasedVideo == null)
        {
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
        }

        AdRequest request = new AdRequest.Builder().Build();

        rewardBasedVideo.LoadAd(request, adUnitId);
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

            var dailySpinPopup = GameObject.Find("Daily Spin Popup(Clone)").GetComponent<DailySpinPopup>();

            FishManager.Instance.taskSystem.numDailyGift += 1;
            FishManager.Instance.SaveAllTask();
           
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
    public void showRV()
    {
        if (this.rewardBasedVideo.IsLoaded())
        {
            this.rewardBasedVideo.Show();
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
    #endregion
    #region "Event Handles"
    //Events of InterstitialAds 
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "Interstitial failed to load: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        
        MonoBehaviour.print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }
    //End of events Interstitial
    //Event of bannerview
    public void HandleAdLoaded1(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received.");
    }
    public void HandleAdLoaded2(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleFailedToReceiveAd event received with message: "
                                + args.Message);
    }

    public void HandleAdOpened1(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }
    public void HandleAdOpened2(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }
    void HandleAdClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosing event received");
    }

    public void HandleAdClosed1(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }
    public void HandleAdClosed2(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }
    //End of Event of bannerview
    //events of reward video
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received.");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoFailedToLoad: "
                                + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }
    //event reward done
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        count++;
        UIManager.Instance.txtTest.text = count + "rewarded";
        string type = args.Type;
        double amount = args.Amount;

        

        Unicorn.CoinManager.Instance.AddCoins(coinAdd);

        UIManager.Instance.coinTxt.text = CoinManager.Instance.Coins + "";


        RequestRewardBasedVideo();
    }
    #endregion
}
