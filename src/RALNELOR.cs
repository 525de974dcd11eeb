/*
 * Runs as a single persistent component that loads and shows Google Mobile Ads, logs Firebase
 * Analytics events, and handles Facebook login and link sharing. Awake keeps the first instance
 * and initialises Facebook and the ad SDK. It subscribes the rewarded-video events and requests an
 * interstitial, a cross-promotion interstitial, a rewarded video and, unless the NoAds purchase is
 * stored, a banner. Scenes call the public Show methods. Ad callbacks then reload spent ads,
 * switch to the RemoteAds custom banner as a fallback and, when a rewarded video finishes, grant
 * the reward through GameManager.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using System.Collections.Generic;
using System;
using Facebook.Unity.Example;
using Facebook.Unity;

public class RALNELOR : MonoBehaviour
{
    /// <summary>
    /// Set in Awake or by the Instance getter; any later component that finds it already set
    /// destroys its own GameObject.
    /// </summary>
    private static RALNELOR instance;

    private BannerView bannerView;
    private InterstitialAd interstitial;
    private InterstitialAd interstitialDirect;
    private RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// When isHideAds is true, no banner is created and the show paths for interstitials and
    /// rewarded video do nothing, though interstitials are still requested and loaded.
    /// </summary>
    [Header("Norbevio Mediation 5.1")]

    public bool isHideAds;

    /// <summary>
    /// isTestAds chooses the request builder with extra test devices in createAdRequest; isLog only
    /// gates console output.
    /// </summary>
    public bool isTestAds;
    bool isLog = false;

    public AdPosition bannerPosition;

    public GameAccount gameAccount;

    [Header("Custom Ads")]
    public bool EnableCustomCP = false;
    public bool EnableCustomBanner = false;
    public bool EnableCustomIcon = false;

    [HideInInspector]
    public bool isBannerOpened = false;
    [HideInInspector]
    public bool isHideAllBanner = false;
    [HideInInspector]
    public bool isRV_Loaded = false;

    [Header("Google Play IDs")]
    public string gPAppId = string.Empty;
    public string gPBannerID = string.Empty;
    public string gPInterstitialID = string.Empty;
    public string gPCrossPromoID = string.Empty;
    public string gPRewardedID = string.Empty;

    [Space(10)]
    public string bundleIdentifier = string.Empty;

    [Header("iOS Ad IDs")]
    public string iOSAppId = string.Empty;
    public string iOSBannerID = string.Empty;
    public string iOSInterstitialID = string.Empty;
    public string iOSCrossPromoID = string.Empty;
    public string iOSRewardedID = string.Empty;

    [Space(10)]
    public string iOSGameURL = string.Empty;

    [Space(10)]
    public bool showBannerOnStart = true;

    public BannerType admobBannerType = BannerType.SMART_BANNER;

    /// <summary>
    /// The last scene label passed to ShowInterstitial or ShowCrossPromotion; it is the suffix of
    /// the shown and clicked events.
    /// </summary>
    string sceneNumber = string.Empty;

    /// <summary>
    /// One-shot flag that stops ShowCustomBanner from destroying the AdMob banner. Only the banner
    /// failure handler sets it, and ShowCustomBanner clears it again.
    /// </summary>
    bool isBannerShowed = false;

    /// <summary>
    /// Lazily adopts whichever RALNELOR is in the scene when accessed before Awake has run. That copy
    /// is kept across scenes but its ads are not initialised here.
    /// </summary>
    public static RALNELOR Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<RALNELOR>();
                if (instance && instance.gameObject)
                {
                    DontDestroyOnLoad(instance.gameObject);
                }
            }
            return RALNELOR.instance;
        }
    }

    private void Awake()
    {
        // The final else below runs when the Instance getter adopted this component before its
        // Awake ran, so that component still gets its ads initialised.
        if (instance == null)
        {
            instance = this;
            this.initializeAds();
            DontDestroyOnLoad(this);
        }
        else if (this != instance)
        {
            Debug.Log("RALNELOR: != instance");
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
            this.initializeAds();
            DontDestroyOnLoad(this);
        }

        // Runs after the singleton check, so a duplicate that is being destroyed evaluates it too.
        // With no connection at startup, the custom RemoteAds formats stay off unless something
        // sets them again.
        if (!isInternetAvailable())
        {
            EnableCustomCP = false;
            EnableCustomBanner = false;
            EnableCustomIcon = false;
        }
    }
    
  
    public bool isInternetAvailable()
    {
        // Reachability only reports whether a network route exists, not whether a request will
        // succeed.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        else
        {
            
            return true;
        }
    }
    private void initializeAds()
    {
        // Facebook initialisation finishes asynchronously, with OnInitComplete and OnHideUnity as
        // its callbacks.
        FB.Init(this.OnInitComplete, this.OnHideUnity);
        
        MobileAds.SetiOSAppPauseOnBackground(true);
       
        MobileAds.Initialize(gPAppId);

        // The rewarded-video object is a shared SDK singleton, so its handlers are attached once
        // here rather than on each request.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

        this.RequestInterstitial();
        this.RequestCrossPromo();
        this.RequestRewardBasedVideo();

        // A stored NoAds value of 1 (the No Ads purchase) suppresses the startup banner. Other
        // callers can still request one through ShowBanner.
        if (showBannerOnStart && PlayerPrefs.GetInt("NoAds") != 1)
            this.RequestBanner();
    }

    private void RequestBanner()
    {
        if (isTestAds && isLog) Debug.Log("Banner ID: " + gPBannerID);
        this.LogEvent("BannerReqested");
        // Any existing banner is destroyed first, so a repeated request replaces the banner rather
        // than adding a second one.
        this.HideBanner();


        if (gPBannerID != string.Empty && !isHideAds)
        {
            // admobBannerType chooses the size; the default SMART_BANNER adapts its width to the
            // screen.
            switch (admobBannerType)
            {
                case BannerType.BANNER:
                    this.bannerView = new BannerView(gPBannerID, AdSize.Banner, bannerPosition);
                    break;

                case BannerType.IAB_BANNER:
                    this.bannerView = new BannerView(gPBannerID, AdSize.IABBanner, bannerPosition);
                    break;

                case BannerType.LEADERBOARD:
                    this.bannerView = new BannerView(gPBannerID, AdSize.Leaderboard, bannerPosition);
                    break;

                case BannerType.MEDIUM_RECTANGLE:
                    this.bannerView = new BannerView(gPBannerID, AdSize.MediumRectangle, bannerPosition);
                    break;

                case BannerType.SMART_BANNER:
                    this.bannerView = new BannerView(gPBannerID, AdSize.SmartBanner, bannerPosition);
                    break;
            }
            
            // HandleAdLoaded and HandleAdFailedToLoad switch between this banner and the RemoteAds
            // custom banner.
            this.bannerView.OnAdLoaded += this.HandleAdLoaded;
            this.bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
            this.bannerView.OnAdOpening += this.HandleAdOpened;
            this.bannerView.OnAdClosed += this.HandleAdClosed;
            this.bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;

            // Load a banner ad.
            this.bannerView.LoadAd(createAdRequest());
        }
    }

    private void RequestInterstitial()
    {
        if (isTestAds && isLog) Debug.Log("Interstitial ID: " + gPInterstitialID);

        // An InterstitialAd can be shown only once, so the old object is destroyed and a new one
        // is built for each load.
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
            this.interstitial = null;
        }

        // Initialize an InterstitialAd.
        if (gPInterstitialID != string.Empty)
        {
            this.interstitial = new InterstitialAd(gPInterstitialID);

            this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
            this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
            this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
            this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
            this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

            if (isLog) Debug.Log("Request for Interstitial");
            this.interstitial.LoadAd(createAdRequest());
        }
        else if (isLog) Debug.Log("Provide Interstitial Id");
    }

    private void RequestCrossPromo()
    {
        if (isTestAds && isLog) Debug.Log("CrossPromo ID: " + gPCrossPromoID);

        if (this.interstitialDirect != null)
        {
            this.interstitialDirect.Destroy();
            this.interstitialDirect = null;
        }

        if (gPCrossPromoID != string.Empty)
        {
            this.interstitialDirect = new InterstitialAd(gPCrossPromoID);

            // Uses the same handlers as the regular interstitial, so closing a cross-promotion
            // also rebuilds both interstitial slots.
            this.interstitialDirect.OnAdLoaded += this.HandleInterstitialLoaded;
            this.interstitialDirect.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
            this.interstitialDirect.OnAdOpening += this.HandleInterstitialOpened;
            this.interstitialDirect.OnAdClosed += this.HandleInterstitialClosed;
            this.interstitialDirect.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

            this.interstitialDirect.LoadAd(createAdRequest());
            if (isLog) Debug.Log("Request for CrossPromo");
        }
        else if (isLog) Debug.Log("Provide Cross Promotion Id");
    }

    private void RequestRewardBasedVideo()
    {
        this.LogEvent("RewardedAd_Requested");

        if (isTestAds && isLog) Debug.Log("RewardBasedVideo ID: " + gPRewardedID);

        // The same SDK instance is reused; only the request is sent again.
        if (gPRewardedID != string.Empty)
        {
            // Load the rewarded video ad with the request.
            this.rewardBasedVideo.LoadAd(createAdRequest(), gPRewardedID);
        }
        else if (isLog) Debug.Log("Provide Rewarded Video Id");
    }

    /// <summary>
    /// Removes both the AdMob banner and the custom banner, and records the hidden state until
    /// ShowBanner clears it.
    /// </summary>
    public void HideAllBanner() 
    {
        isHideAllBanner = true;
        HideBanner();
        RemoteAds.Instance.HideCustomBanner();
        
    }

    public void HideCustomBanner()
    {
        RemoteAds.Instance.HideCustomBanner();
    }

    /// <summary>
    /// Called from anywhere except the failure handler, isBannerShowed is false, so the AdMob
    /// banner is destroyed first and the two banners do not overlap.
    /// </summary>
    public void ShowCustomBanner()
    {
        if (EnableCustomBanner)
        {
            if (!isBannerShowed)
            {
                HideBanner();
            }
            isBannerShowed = false;
            isBannerOpened = false;
            RemoteAds.Instance.ShowCustomBanner();
        }

      
    }

    public void ShowCustomCp()
    {

        if (EnableCustomCP && RemoteAds.Instance.isCpOn)
        {
            RemoteAds.Instance.ShowCustomCP();
        }
     
    }


    public void HideBanner()
    {
        if (bannerView != null)
            this.bannerView.Destroy();

        bannerView = null;
    }

    /// <summary>
    /// Requests a banner only when none exists, so a call while one is loaded just clears
    /// isHideAllBanner. Unlike startup, it does not check the NoAds preference.
    /// </summary>
    public void ShowBanner()
    {

        isHideAllBanner = false;
        if (bannerView == null)
            RequestBanner();
    }

    public void ShowInterstitial(string sceneNum)
    {
        // The key is built from the scene label; for example, sceneNum "3" reads Ad_scene_3. A
        // value of 1 later shows the regular interstitial and 2 the cross-promotion. A value of 0,
        // which is also the default for a missing key, skips the ad and its events. Other values
        // start the loading wait but match no branch in showAd.
        int adCountValue = RemoteSettings.GetInt("Ad_scene_" + sceneNum, 0);

        if (adCountValue != 0)
        {
            this.StartCoroutine(showAd(adCountValue));

            LogEvent("AdRequested_Scene_" + sceneNum);
            LogEvent("AdRequested");

            // Assigned after the coroutine starts, but showAd reads it only after its one-second
            // wait, so the shown event carries this label.
            sceneNumber = sceneNum;
        }
    }

    public void ShowCrossPromotion(string sceneNum)
    {
        // Always takes the cross-promotion path and does not consult Remote Settings.
        this.StartCoroutine(showAd(2));

        LogEvent("AdRequested_Scene_" + sceneNum);
        LogEvent("AdRequested");

        sceneNumber = sceneNum;
    }

    public void ShowCustomCP()
    {

        if (EnableCustomCP && RemoteAds.Instance.isCpOn)
        {
            RemoteAds.Instance.ShowCustomCP();
        }
      
    }


    public void ShowRewardBasedVideo()
    {
        if (!isHideAds)
        {
            // When no video is loaded, the player is told through GameManager and a new load
            // starts, so a later attempt may succeed.
            if (rewardBasedVideo.IsLoaded())
            {
                rewardBasedVideo.Show();
                LogEvent("RewardedAdShown");
            }
            else
            {
                noVideoAvailable();
                this.RequestRewardBasedVideo();
            }
        }
    }

    /// <summary>
    /// Shows the RemoteAds loading screen first; HandleInterstitialClosed hides it again after an
    /// ad has been shown.
    /// </summary>
    IEnumerator showAd(int adType)
    {
        RemoteAds.Instance.ShowLoading();
        yield return new WaitForSeconds(1f);

        if (adType == 2)
        {
            if (!isHideAds)
            {
                if (interstitialDirect != null && interstitialDirect.IsLoaded())
                {
                    if (isLog) print("interstitialDirect.IsLoaded");
                    interstitialDirect.Show();
                    LogEvent("AdShown_Scene_" + sceneNumber);
                    LogEvent("AdShown");
                }
                else
                {
                    // If no cross-promotion is loaded, the custom RemoteAds one may fill in, and a
                    // reload is requested in both cases.
                    if (EnableCustomCP)
                    {
                        ShowCustomCP();
                        RequestCrossPromo();
                    }
                    else
                    {
                        RequestCrossPromo();
                    }
                }
            }
        }
        else if (adType == 1)
        {
            if (!isHideAds)
            {
                if (interstitial != null && interstitial.IsLoaded())
                {
                    interstitial.Show();
                    LogEvent("AdShown_Scene_" + sceneNumber);
                    LogEvent("AdShown");
                }
                else
                {
                    if (EnableCustomCP)
                    {
                        ShowCustomCP();
                        RequestInterstitial();
                    }
                    else
                    {
                        RequestInterstitial();
                    }
                }
            }
        }
    }


    public void LogEvent(string eventString)
    {
       
        // Each call sends a Firebase event with no parameters, named by the string.
        Firebase.Analytics.FirebaseAnalytics.LogEvent(eventString);
        
    }



    /// <summary>
    /// GameManager's flags decide which item is granted; with no flag set, the reward does nothing.
    /// </summary>
    private void giveRewardToUser()
    {
        GameManager.Instance.BoughtMaleCharacter();
    }

    private void noVideoAvailable()
    {
        GameManager.Instance.RewardedVideoNotAvailable();
    }

    #region Banner callback handlers

    /// <summary>
    /// A loaded AdMob banner takes over from the custom banner, which is hidden, and isBannerOpened
    /// records the switch.
    /// </summary>
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("BannerLoaded");
        if (EnableCustomBanner)
        {

            isBannerOpened = true;
            HideCustomBanner();
        }
       

        if (isLog) print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        if (isLog) print("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
        // Falls back to the custom banner only when both the local switch and RemoteAds'
        // isBannerOn allow it. Setting isBannerShowed makes ShowCustomBanner skip its own
        // HideBanner call.
        if (EnableCustomBanner && RemoteAds.Instance.isBannerOn)
        {
            Debug.Log("CustomBannerCall");
            isBannerOpened = false;
            isBannerShowed = true;
            ShowCustomBanner();
        }
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        bannerView.SetPosition(bannerPosition);
        if (isLog) print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        bannerView.SetPosition(1600, 1600);
        if (isLog) print("HandleAdClosing event received");
    }


    public void HandleAdClosed(object sender, EventArgs args)
    {
        if (isLog) print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        if (isLog) print("HandleAdLeftApplication event received");
    }
    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        if (isLog) print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        if (isLog) print("HandleInterstitialFailedToLoad event received with message: "
                            + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        if (isLog) print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        if (isLog) print("HandleInterstitialClosing event received");
        RemoteAds.Instance.HideLoading();
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        if (isLog) print("HandleInterstitialClosed event received");
        RemoteAds.Instance.HideLoading();
        // Both slots are rebuilt whichever one closed, because the regular and cross-promotion
        // interstitials share this handler.
        this.RequestInterstitial();
        this.RequestCrossPromo();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        if (isLog) print("HandleInterstitialLeftApplication event received");

        // Leaving the app from an interstitial counts as a click and is tagged with the last scene
        // label.
        LogEvent("AdClicked_Scene_" + sceneNumber);
        LogEvent("AdClicked");
    }
    #endregion

    #region RewardBasedVideo callback handlers
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        if (isLog) print("HandleRewardBasedVideoLoaded event received.");
        isRV_Loaded = true;
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        if (isLog) print("HandleRewardBasedVideoFailedToLoad event received with message: "
                            + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        if (isLog) print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        if (isLog) print("HandleRewardBasedVideoStarted event received");
        isRV_Loaded = false;
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        if (isLog) print("HandleRewardBasedVideoClosed event received");
        // A video closed without a reward also arrives here, so a reload follows every close.
        isRV_Loaded = false;
        this.RequestRewardBasedVideo();
    }

    /// <summary>
    /// The reward is granted here, when the video has been watched, with a 0.3 s delay through
    /// Invoke. The SDK's reward type and amount do not affect what the player gets.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        if (isLog) print("Ad HandleRewardBasedVideoRewarded event received for "
                            + amount.ToString() + " Test Coins" + type);
        Invoke("giveRewardToUser", 0.3f);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        if (isLog) print("HandleRewardBasedVideoLeftApplication event received");
        LogEvent("RewardedAdClicked");
    }

    #endregion



    public void HideCustomMoreFun() {
      
        RemoteAds.Instance.HideCustomIcon();
    }

    public void ShowCustomMoreFun() {
        if (EnableCustomIcon)
        {
            RemoteAds.Instance.ShowCustomIcon();
        }
     
    }

    #region Utility methods
    /// <summary>
    /// Both builders register the simulator as a test device; isTestAds adds further device IDs.
    /// </summary>
    private AdRequest createAdRequest()
    {
        if (isTestAds)
            return new AdRequest.Builder()
                .AddTestDevice("SIMULATOR")             // My test device.                 
                .AddTestDevice("5C23B9413E610E77265192034E9E82E1")              // My test device.
                .AddTestDevice("e21941cc54aebf7e0258daff5ef5bdb5")              // My test device.
                .AddTestDevice("E292331C5E70DB0217FD57178240D8B8")              // My test device.
                .Build();
        else
            return new AdRequest.Builder()
                .AddTestDevice("SIMULATOR")             // My test device.
                .Build();
    }

    public int getRateUsFrequency()
    {
        // Reads a Remote Settings value, with 4 as the default when the key is missing.
        return RemoteSettings.GetInt("ShowRateUsAfterTimes", 4);
    }

    /// <summary>
    /// Returns the store search URL for the configured account, or an empty string for any other
    /// value. The event is logged either way.
    /// </summary>
    public string ShowMoreFun()
    {
        string marketURL = string.Empty;

        if (gameAccount == GameAccount.PRILAREX)
        {
            marketURL = "market://search?q=taldefen&c=apps";
        }
        else if (gameAccount == GameAccount.NORBEVIO)
        {
            marketURL = "market://search?q=NorbeVio&c=apps";
        }
        else if (gameAccount == GameAccount.SYNELIO3D)
        {
            marketURL = "market://search?q=SYNELIO+3D+Studio+-+Free+Action+and+Simulator+Games&c=apps";
        }
        else if (gameAccount == GameAccount.CYTAREN)
        {
            marketURL = "market://search?q=Example+Kids+Studio&c=apps";
        }

        LogEvent("MoreFunBtnPressed");
        return marketURL;
    }

    public string ShowRateUs()
    {
        string marketURL = "market://details?id=" + bundleIdentifier;

        LogEvent("RateUsBtnPressed");

        return marketURL;
    }
    #endregion



    /// <summary>
    /// Only writes Facebook login and initialisation state to LogView.
    /// </summary>
    private void OnInitComplete()
    {
        string logMessage = string.Format(
            "OnInitCompleteCalled IsLoggedIn='{0}' IsInitialized='{1}'",
            FB.IsLoggedIn,
            FB.IsInitialized);
        LogView.AddLog(logMessage);
        if (AccessToken.CurrentAccessToken != null)
        {
            LogView.AddLog(AccessToken.CurrentAccessToken.ToString());
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        LogView.AddLog("Is game shown: " + isGameShown);
    }


    /// <summary>
    /// When the player is not logged in, it starts a login instead. HandleResult calls back here
    /// after a successful login, so the share runs without a second tap.
    /// </summary>
    public void ShareOnFacebook()
    {
        string share = "https://play.google.com/store/apps/details?id=com.cytaren.nailhit.challenge.arcadegame.endlessgame";
        string message = "You can't BEAT level 10. Download Now ";
       

        
            if (FB.IsLoggedIn)
            {
                FB.ShareLink(new Uri(share),
               "Download Now ",
               message,
               new Uri(share),
               callback: null);
            }
            else
            {


                CallFBLogin();
            }
        
        
    }

    #region FB call

    /// <summary>
    /// Asks for three read permissions; the result arrives in HandleResult.
    /// </summary>
    private void CallFBLogin()
    {
        List<string> perms = new List<string>();

        perms.Add("public_profile");

        perms.Add("email");

        perms.Add("user_friends");

        FB.LogInWithReadPermissions(perms, HandleResult);

    }

    protected void HandleResult(IResult result)
    {
        LogView.AddLog(result.ToString());

        // Sharing is tried again only after a successful login. A cancelled or failed login just
        // logs the result, so the two methods do not loop.
        if (FB.IsLoggedIn)
        {

            ShareOnFacebook();

        }



    }
    #endregion
}

/// <summary>
/// RequestBanner maps each value to the AdSize of the same name.
/// </summary>
public enum BannerType
{
    BANNER,
    IAB_BANNER,
    LEADERBOARD,
    MEDIUM_RECTANGLE,
    SMART_BANNER
}

/// <summary>
/// Chooses the store search query that ShowMoreFun returns.
/// </summary>
public enum GameAccount
{
    PRILAREX,
    NORBEVIO,
    SYNELIO3D,
    CYTAREN
}
