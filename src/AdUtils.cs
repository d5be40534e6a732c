/*
 * Static hub between game code and one IADPlayer, holding all callbacks and load state. AdManager
 * calls Init with the player and the show, hide and fail callbacks, and the SDK callback component
 * reports completion, show and close events back here. AdUpDate must be ticked every frame to
 * retry failed loads with exponential backoff, hand out rewards and reload after a reward ad
 * closes. The reward and closed flags set by callbacks are only acted on inside AdUpDate, so the
 * success action runs from the update loop, not from the SDK callback.
 */
using System;
using UnityEngine;

public static class AdUtils
{

    #region //Reward Ad Fileds
    public static bool LoadRewardAdError { get; set; } = false;

    private static System.Action OnAdSuccess;
    private static System.Action onRewardAdFail;

    private static System.Action onFullAdShow;
    private static System.Action onAdShow;
    private static System.Action onAdHide;

    private static float checkRewardAdTimer = 0f;
    private static float rewardRetryTimer = 0f;
    private static float rewardRetryTime = 2;
    private static int rewardRetryAttempt = 0;
    #endregion

    private static IADPlayer m_adPlayer;
    private static int m_CurAdId;

    #region init
    /// <summary>
    /// Fallback setup: an EmptyAdPlayer with no splash and no stored callbacks, so show and hide
    /// notifications go nowhere.
    /// </summary>
    public static void Init()
    {
        m_adPlayer = new EmptyAdPlayer();
        m_adPlayer.Init(false);
    }

    public static void Init(IADPlayer adplayer, bool splashAd, Action onPlayRewardFail, Action _onFullAdShow, Action _onAdShow, Action _onAdHide)
    {
        onRewardAdFail = onPlayRewardFail;
        onAdShow = _onAdShow;
        onFullAdShow = _onFullAdShow;
        onAdHide = _onAdHide;
        m_adPlayer = adplayer;
        m_adPlayer.Init(splashAd);
        // Both ad types start loading once the player is ready. The reward result comes from
        // LoadRewardAD's return value; the interstitial result comes through LoadFullScreenAdScc
        // or OnLoadFullAdError.
        LoadRewardVideoAd();
        LoadFullScreenVideoAd();

    }

    #endregion
    #region  reward ad

    private static bool reward = false;
    private static bool closed = false;
    public static bool RewardVideoAdLoaded { get; private set; }

    public static void LoadRewardVideoAdScc()
    {
        RewardVideoAdLoaded = true;
        rewardRetryAttempt = 0;
    }

    public static void OnLoadRewardAdError()
    {
        RewardVideoAdLoaded = false;
        LoadRewardAdError = true;
        rewardRetryAttempt++;
        // Backoff doubles per failure and caps at 64 s: attempt 1 waits 2 s, attempt 3 waits 8 s,
        // and attempt 6 and beyond wait 64 s.
        rewardRetryTime = (float)Math.Pow(2, Math.Min(6, rewardRetryAttempt));
    }

    static void ReloadRewardAD()
    {
        RewardVideoAdLoaded = false;
        LoadRewardAdError = true;
        // A retry time of 0 makes the next AdUpDate with any positive delta load again.
        rewardRetryTime = 0;
    }

    private static void LoadRewardVideoAd()
    {
        RewardVideoAdLoaded = m_adPlayer.LoadRewardAD();

    }
    public static void ShowRewardAd(int _adId, Action onAdSuccess = null)
    {
        m_CurAdId = _adId;
        // Stored before the loaded check; AdUpDate runs it once Rewarded has set the reward flag.
        OnAdSuccess = onAdSuccess;
        if (!RewardVideoAdLoaded)
        {
            OnRewardShowFail();
            return;
        }

        m_CurAdId = _adId;
        m_adPlayer.ShowRewardAD(_adId);
    }

    public static void OnRewardAdShow()
    {
        OnAdShow();
    }

    public static void OnRewardShowFail()
    {
        if (onRewardAdFail != null)
        {
            onRewardAdFail();
        }
    }
    /// <summary>
    /// Sets both flags, so the next AdUpDate runs the success action and then reloads the reward
    /// ad.
    /// </summary>
    public static void Rewarded()
    {
        reward = true;
        RewardClosed();
        OnADClose();
    }

    public static void RewardClosed()
    {
        closed = true;
        OnADClose();
    }

    #endregion
    #region//FullScreen ad

    public static bool FullScreenVideoAdLoaded { get; set; }

    public static void LoadFullScreenVideoAd()
    {
        FullScreenVideoAdLoaded = false;
        m_adPlayer.LoadFullScreenAD();
    }

    public static void LoadFullScreenAdScc()
    {
        FullScreenVideoAdLoaded = true;
        fullRetryAttemp = 0;
    }
    public static void OnLoadFullAdError()
    {
        FullScreenVideoAdLoaded = false;
        LoadFullAdError = true;
        fullRetryAttemp++;
        // Same 2^min(6, n) backoff as reward ads, tracked separately.
        fullRetrytime = (float)Math.Pow(2, Math.Min(6, fullRetryAttemp));
    }

    static float fullRetryTimer = 0;
    static float fullRetrytime = 2;
    static int fullRetryAttemp = 0;
    public static bool LoadFullAdError { get; private set; } = false;
    public static void ShowFullAd()
    {
        // Gated only on the error flag, not on FullScreenVideoAdLoaded.
        if (!LoadFullAdError)
        {
            m_adPlayer.ShowFullScreenAD();
        }
    }

    public static void ShowFullAd(Action fullAdHide)
    {
        if (fullAdHide != null)
        {
            // A null argument leaves any earlier stored hide action in place.
            onFullAdHide = fullAdHide;
        }
        if (!LoadFullAdError)
        {
            m_adPlayer.ShowFullScreenAD();
        }
        else if (fullAdHide != null)
        {
            // No ad plays while a load error is pending, so the caller continues at once.
            onFullAdHide = null;
            fullAdHide();
        }
    }

    private static Action onFullAdHide;
    public static void OnFullAdShow()
    {
        if (onFullAdShow != null)
        {
            onFullAdShow();
        }
        OnAdShow();
    }

    public static void OnFulladClose()
    {
        OnADClose();
        // The hide action is one-shot: it runs on the first close, then is cleared.
        if (onFullAdHide != null)
        {
            onFullAdHide();
            onFullAdHide = null;
        }
    }
    #endregion

    public static void OnAdShow()
    {
        if (onAdShow != null)
        {
            onAdShow();
        }
    }
    public static void OnADClose()
    {
        if (onAdHide != null)
        {
            onAdHide();
        }
    }

    #region SplashAd

    public static void ShowSplash()
    {
    }
    #endregion SplashAd
    #region BannerAd

    static bool bannerShowed = false;
    public static void LoadBannerAd()
    {
        m_adPlayer.LoadBanner();
    }
    public static void ShowBanner()
    {
        // bannerShowed makes repeated show or hide calls reach the player only once per state
        // change.
        if (!bannerShowed)
        {
            m_adPlayer.ShowBanner();
            bannerShowed = true;
        }
    }
    public static void HideBanner()
    {
        if (bannerShowed)
        {
            bannerShowed = false;
            m_adPlayer.HideBanner();
        }
    }
    #endregion

    public static void AdUpDate(float _delayTime)
    {
        checkRewardAdTimer += _delayTime;
        if (LoadRewardAdError)
        {
            rewardRetryTimer += _delayTime;
            // After a second failure the wait is 4 s; with 0.5 s ticks the timer reaches 4.5 on
            // the ninth tick and the load is retried.
            if (rewardRetryTimer > rewardRetryTime)
            {
                LoadRewardAdError = false;
                rewardRetryTimer = 0;
                LoadRewardVideoAd();
            }
        }
        if (LoadFullAdError)
        {
            fullRetryTimer += _delayTime;
            if (fullRetryTimer > fullRetrytime)
            {
                LoadFullAdError = false;
                fullRetryTimer = 0;
                LoadFullScreenVideoAd();
            }
        }
        // After every 30+ s of accumulated delta, the player is asked to check its reward ad.
        if (checkRewardAdTimer > 30)
        {
            checkRewardAdTimer = 0;
            m_adPlayer.CheckRewardAD();
        }
        // This block must stay before the closed block, which clears reward; if the order were
        // reversed, Rewarded would never reach the success action.
        if (reward)
        {
            if (OnAdSuccess != null)
            {
                OnAdSuccess();
                OnAdSuccess = null;
            }
            reward = false;
        }
        if (closed)
        {
            closed = false;
            ReloadRewardAD();
            LoadRewardVideoAd();
            reward = false;
        }
    }
}
