using System;
using UnityEngine;

using GoogleMobileAds.Api;


/// <summary>
/// This Class helps you setup AdMob lightly, by attaching this script on any gameObject,
/// it will show banner, video, and support policy, such as COPPA and GDPR
/// </summary>
/// <remarks>
/// The AdMob is official package of Google from GPA, please follow this post to setup Configure your Settings.
/// https://forum.unity.com/threads/new-plugin-how-to-show-ads-in-unity-implementing-new-admob-plugin.705302/
/// </remarks>
public class GAdManager : MonoSingleton<GAdManager>
{
    #region Exposed Variables
    // Configuration
    [Header("Android")]
    [SerializeField] string m_Banner;
    [SerializeField] string m_Interstitial;
    [SerializeField] string m_Video;

    [Header("iOS")]
    [SerializeField] string m_iOSBanner;
    [SerializeField] string m_iOSInterstitial;
    [SerializeField] string m_iOSVideo;

    [Header("Interstitial")]
    [SerializeField] int m_ShowInterstitialAfterPlayerDie = 0;
    /// <summary>
    /// Interstitials start only after deadCount exceeds m_ShowInterstitialAfterPlayerDie. After
    /// that, one shows on every Nth eligible ShowInterstitial call, where N is this value.
    /// </summary>
    [SerializeField] int m_ShowInterstitialEveryPlayerDie = 0;
    #endregion

    #region Properties
    /// <summary>
    /// Saved in PlayerPrefs. Turning it on hides the banner at once, and banner and interstitial
    /// calls check it.
    /// </summary>
    public bool isRemoveAd
    {
        get { return PlayerPrefs.GetInt("RemoveAd", 0) == 1; }
        set
        {
            PlayerPrefs.SetInt("RemoveAd", value ? 1 : 0);
            if (value)
            {
                HideBanner();
            }
        }
    }
    #endregion
    
    #region Variables
    BannerView m_BannerView;
    InterstitialAd m_InterstitialView;
    RewardBasedVideoAd m_RewardBasedVideo;

    /// <summary>
    /// Counts eligible ShowInterstitial calls. An ad shows when the count reaches
    /// m_ShowInterstitialEveryPlayerDie.
    /// </summary>
    int m_InterstitialCounter;

    // Rewarded video
    string m_RewardType;
    int m_RewardAmount;
    bool m_RewardReceived;
    Action m_VideoFail;
    Action<string, int> m_VideoSuccess;
    #endregion
    
    #region Constructors
    protected void Awake()
    {
        InitializeCounter();
        InitializeBanner();
        InitializeVideo();
        RequestInterstitial();
    }
    #endregion

    #region Methods
    /// <summary>
    /// With every set to 3, the counter starts at 2, so the first eligible call reaches 3 and shows
    /// an ad. Later ads show on every third call.
    /// </summary>
    void InitializeCounter()
    {
        // Since display the interstitail after the player die at x time, and
        // the interstitail is show only when the counter achieve target.
        // Therefore, it need to preload before so it first show when
        // `p` player died. 
        m_InterstitialCounter = m_ShowInterstitialEveryPlayerDie - 1;
    }

    #region Banner
    void InitializeBanner()
    {
        string adUnitId = m_Banner;
        // Tablets get SmartBanner, which spans the screen width. Phones get the standard banner
        // size.
        AdSize adSize = IsTablet() ? AdSize.SmartBanner : AdSize.Banner;
        m_BannerView = new BannerView(adUnitId, adSize, AdPosition.Bottom);

        AdRequest request = new AdRequest.Builder().Build();
        m_BannerView.LoadAd(request);

        // The banner is loaded but stays hidden until ShowBanner is called.
        m_BannerView.Hide(); // Start
    }

    bool IsTablet()
    {
        float widthMetric;

        if (Screen.width > Screen.height)
            widthMetric = Screen.width;
        else
            widthMetric = Screen.height;

        // A longest side under 800 px counts as a phone without checking physical size.
        if (widthMetric < 800)
            return false;

        // Calculating the physical size of the device
        float width = Screen.width / Screen.dpi;
        float height = Screen.height / Screen.dpi;

        // Diagonal in inches from dpi: 1200 x 1920 px at 320 dpi is 3.75 x 6 in, about 7.1 in, so
        // it counts as a tablet.
        if (Mathf.Sqrt(Mathf.Pow(width, 2) + Mathf.Pow(height, 2)) >= 6.5f)
            return true;
        else
            return false;
    }
    #endregion

    #region Interstitial
    void RequestInterstitial()
    {
        string adUnitId = m_Interstitial;
        // A new InterstitialAd is built and loaded on every request.
        m_InterstitialView = new InterstitialAd(adUnitId);

        AdRequest request = new AdRequest.Builder().Build();
        m_InterstitialView.LoadAd(request);
    }
    #endregion

    #region Video
    void InitializeVideo()
    {
        m_RewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        m_RewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        m_RewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        m_RewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        m_RewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        m_RewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        m_RewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        m_RewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        RequestRewardedVideo();
    }

    private void RequestRewardedVideo()
    {
        string adUnitId = m_Video;

        AdRequest request = new AdRequest.Builder().Build();
        m_RewardBasedVideo.LoadAd(request, adUnitId);
    }
    #endregion

    #region Public Methods
    // Show banner
    public void ShowBanner()
    {
        if(isRemoveAd)
            return;

        m_BannerView.Show();
    }
    
    // Hide banner
    public void HideBanner()
    {
        m_BannerView.Hide();
    }
    
    // Show interstitial
    public void ShowInterstitial()
    {
        // Returns before counting when no ad is loaded or ads are removed, so those calls don't
        // advance the counter.
        if (!m_InterstitialView.IsLoaded() || isRemoveAd)
            return;

        // With the default of 0, any deadCount of 1 or more passes.
        if(GTracker.deadCount <= m_ShowInterstitialAfterPlayerDie)
            return;

        m_InterstitialCounter++;
        if (m_InterstitialCounter == m_ShowInterstitialEveryPlayerDie)
        {
            m_InterstitialCounter = 0;
            m_InterstitialView.Show();
            // The next interstitial is requested right after showing, so one is already loading
            // for the next turn.
            RequestInterstitial();
        }
    }
    
    // Video is loaded?
    public bool IsVideoReady()
    {
        return m_RewardBasedVideo.IsLoaded();
    }
    
    // Show video
    public void ShowVideo(Action<string, int> success, Action fail)
    {
        // Reset so a reward from an earlier video can't count for this one.
        m_RewardReceived = false;
        m_VideoFail = fail;
        // The callbacks are kept until the ad events run them. A newer ShowVideo replaces them.
        m_VideoSuccess = success;
        m_RewardBasedVideo.Show();
    }
    #endregion
    #region Video Event Handler
    private void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
    }

    private void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // Runs whichever fail callback the last ShowVideo stored. Before any ShowVideo it is null
        // and nothing runs.
        if (m_VideoFail != null)
            m_VideoFail();
    }

    private void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    }

    private void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
    }

    private void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // The next video is requested as soon as one closes, so a later ShowVideo has one loading.
        RequestRewardedVideo();

        // Success needs OnAdRewarded to have set the flag before this close. Closing without a
        // reward counts as failure.
        if (m_RewardReceived)
        {
            if (m_VideoSuccess != null)
            {
                m_VideoSuccess(m_RewardType, m_RewardAmount);
            }
        }
        else
        {
            if (m_VideoFail != null)
                m_VideoFail();
        }
    }

    private void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        m_RewardReceived = true;

        m_RewardType = args.Type;
        // Amount is truncated to an int, so 2.9 becomes 2.
        m_RewardAmount = (int)args.Amount;
    }

    private void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
    }
    #endregion
    #endregion
}
