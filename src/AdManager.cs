/*
 * Singleton front end for ads. It checks initialization, the no-ad flag and the remote config
 * timings, then forwards each request to the static AdUtils, which drives the chosen IADPlayer.
 * Init(string) must run before any Show call, because every Show method and HideBanner returns
 * early until IsFinishInit is set. The callbacks handed to AdUtils keep isPlayingAd in step with
 * ads opening and closing.
 */
using System;
using DG.Tweening;

public class AdManager
{
    private static AdManager instance;
    public static AdManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Created on first access; no scene object backs it.
                instance = new AdManager();
            }
            return instance;
        }
    }

    public bool IsFinishInit { get; private set; } = false;

    private PlayerData playerData;
    private bool isPlayingAd = false;
    public void SetAdActive(bool _actiive)
    {
        AdActive = _actiive;
    }

    public bool AdActive { get; private set; } = true;
    private int m_CurAdId;

    private float lastClickTime = 0f;
    private float checkTime = 0f;


    public void AdUpDate(float _delayTime)
    {
        AdUtils.AdUpDate(_delayTime);
    }

    public void CheckClick()
    {
        
    }


    /// <summary>
    /// Installs an empty player in AdUtils but leaves IsFinishInit false, so the Show methods stay
    /// inert after this overload.
    /// </summary>
    public void Init()
    {
        AdUtils.Init();
    }

    public void Init(string _adChannel)
    {
        AdUtils.Init(InitAdPlayer(), false, () =>
        {
            //onPlayerRewardFail
            isPlayingAd = false;
        }, () =>
        {
            //onFullAdShow
            isPlayingAd = true;
        }, () =>
        {
            //onRewardAdShow
            isPlayingAd = true;
        },
        () =>
        {
            //onAdHide
            isPlayingAd = false;
        }
        );
        playerData = (GameManager.Instance.GetController(ControllerType.Player) as PlayerController).PlayerData;
        // Set last, so the Show guards only pass once playerData is available for the ad counters.
        IsFinishInit = true;
    }

    #region 开屏
    private float fulladTimer = 0f;

    public void ShowSplash()
    {
        if (!IsFinishInit)
        {
            return;
        }
        AdUtils.ShowSplash();
    }

    #endregion

    #region 视频广告

    public void ShowRewardAd(int _adId, Action onAdSuccess)
    {
        if (!IsFinishInit)
        {
            return;
        }
        m_CurAdId = _adId;
        // With ads disabled the reward is granted at once and no ad counter changes.
        if (GameManager.Instance.NoAd)
        {
            if (onAdSuccess != null)
            {
                onAdSuccess();
            }
            ShowVideoAdSuccess();
            return;
        }
        // += builds a new combined delegate, so ShowVideoAdSuccess runs after the caller's action;
        // with a null action it runs alone.
        onAdSuccess += ShowVideoAdSuccess;
        AdUtils.ShowRewardAd(_adId, onAdSuccess);
        // Counted when requested, before AdUtils knows whether a reward ad is loaded.
        playerData.UpdateRewardadCounter();
    }

    public void ShowVideoAdSuccess()
    {

    }

    private float ShowFullAdTime;

    public void ShowFullAd()
    {
        if (!IsFinishInit)
        {
            return;
        }
        if (GameManager.Instance.NoAd)
        {
            return;
        }
        // Time.time counts seconds since startup, so with the default FullAdFirstCD of 10 no
        // interstitial plays in the first ten seconds.
        if (UnityEngine.Time.time <= Config.BMSConfig.FullAdFirstCD)
        {
            return;
        }
        // An interval of 0 turns interstitials off entirely.
        if (Config.BMSConfig.ShowFullAd_Interval == 0)
        {
            return;
        }
        // With an interval of 10, an ad shown at 25 s makes a call at 33 s skip (8 < 10), while a
        // call at 36 s plays.
        if (UnityEngine.Time.time - ShowFullAdTime < Config.BMSConfig.ShowFullAd_Interval)
        {
            return;
        }
        ShowFullAdTime = UnityEngine.Time.time;
        UnityEngine.Debug.Log("播放插屏...");
        AdUtils.ShowFullAd();
        playerData.UpdateFulladCounter();
    }

    /// <summary>
    /// Same checks as ShowFullAd(), but every rejected path runs cb right away, so the caller never
    /// waits on an ad that will not play.
    /// </summary>
    public void ShowFullAd(Action cb)
    {
        if (!IsFinishInit)
        {
            if (cb != null)
            {
                cb();
            }
            return;
        }
        if (GameManager.Instance.NoAd)
        {
            if (cb != null)
            {
                cb();
            }
            return;
        }
        if (UnityEngine.Time.time <= Config.BMSConfig.FullAdFirstCD)
        {
            if (cb != null)
            {
                cb();
            }
            return;
        }
        if (Config.BMSConfig.ShowFullAd_Interval == 0)
        {
            if (cb != null)
            {
                cb();
            }
            return;
        }
        if (UnityEngine.Time.time - ShowFullAdTime < Config.BMSConfig.ShowFullAd_Interval)
        {
            if (cb != null)
            {
                cb();
            }
            return;
        }
        ShowFullAdTime = UnityEngine.Time.time;
        UnityEngine.Debug.Log("播放插屏...");
        // AdUtils runs cb when the interstitial closes, or at once if a load error is pending.
        AdUtils.ShowFullAd(cb);
        playerData.UpdateFulladCounter();
    }

    public void ShowBanner()
    {
        if (!IsFinishInit)
        {
            return;
        }
        if (GameManager.Instance.NoAd)
        {
            return;
        }
        // Banners show only when the remote flag is exactly 1.
        if (Config.BMSConfig.IsShowBannerAd == 1)
        {
            AdUtils.ShowBanner();
        }
    }

    public void HideBanner()
    {
        if (!IsFinishInit)
        {
            return;
        }
        AdUtils.HideBanner();
    }

    #endregion 视频广告

    public IADPlayer InitAdPlayer()
    {
        return new WonderAdPlayer();
    }
}
