/*
 * Gates all ad work on a shared ad manager behind static flags that the game sets at startup.
 * Init, SetPass, SetPayAds and SetNative store the flags; OnInit then reads them once to decide
 * which ad types to create and load. The show methods and the loaded checks read the same flags on
 * every call, so changing a flag later changes what is shown but not what was created. The relive
 * counter is separate per-run state that Reset clears.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using BelteLio.Ads;

public static class SELVADORAds
{
    /// <summary>
    /// Cached manager; null means the next read of ads fetches AdsManager.Instance again.
    /// </summary>
    private static AdsManager _ads;

    private static bool _isFirstPacket = false;
    private static bool _isHaveNative = false;
    private static bool _isRelive = false;
    private static int _reliveTimes = 0;
    private static bool _isHaveAds = false;
    private static bool _isPayForAds = false;
    private static bool _isPayOffline = false;
    private static bool _isPass = false;

    public static AdsManager ads
    {
        get
        {
            // Lazy lookup, so assigning null through the setter falls back to the singleton on the
            // next read.
            if (_ads == null)
            {
                _ads = AdsManager.Instance;
            }
            return _ads;
        }
        set
        {
            _ads = value;
        }
    }

    public static bool IsFirstPacket
    {
        get { return _isFirstPacket; }
    }

    public static bool IsHaveNative
    {
        get { return _isHaveNative; }
    }

    public static bool IsRelive
    {
        get { return _isRelive; }
    }

    public static int ReliveTimes
    {
        get { return _reliveTimes; }
    }

    public static void Relive()
    {
        // Counts relives for the current run until Reset sets it back to zero.
        _reliveTimes++;
    }

    public static void Reset()
    {
        _isRelive = false;
        _reliveTimes = 0;
    }

    public static bool IsHaveAds
    {
        get { return _isHaveAds; }
    }
    
    public static bool IsPayForAds
    {
        get { return _isPayForAds; }
    }

    public static bool IsPayOffline
    {
        get { return _isPayOffline; }
    }

    public static bool IsPass
    {
        get { return _isPass; }
    }

    

    public static void ShowMsg()
    {
    }

    /// <summary>
    /// Must run before OnInit, which returns at once when isHaveAds is false.
    /// </summary>
    public static void Init(bool isFirstPacket, bool isHaveAds)
    {
        _isFirstPacket = isFirstPacket;
        _isHaveAds = isHaveAds;
    }

    public static void SetPass(bool isPass)
    {
        _isPass = isPass;
    }

    public static void SetPayAds(bool isPayAds)
    {
        _isPayForAds = isPayAds;
    }
    public static void SetPayOffline(bool isPayOffline)
    {
        _isPayOffline = isPayOffline;
    }

    public static void SetNative(bool isHavsNative)
    {
        _isHaveNative = isHavsNative;
    }
    

    /// <summary>
    /// Needs every gate to pass: not first packet, ads enabled, not paid for, and passed. Unlike
    /// ShowInterstitialForSafe, having native does not stand in for IsPass here.
    /// </summary>
    public static bool IsInterstitialLoaded
    {
        get
        {
            if (IsFirstPacket)
                return false;
            if (!IsHaveAds)
                return false;
            if (IsPayForAds)
                return false;
            if (!IsPass)
                return false;
            return ads.IsInterstitialLoaded;
        }
    }

    public static void OnInit()
    {
        // With ads disabled nothing is created, so the later show calls find nothing loaded.
        if (!IsHaveAds)
        {
            return;
        }
        // Native takes priority over the other flags and sets up all four ad types. Each type is
        // created before any load is started.
        if (IsHaveNative)
        {
            ads.CreateBanner();
            ads.CreateInterstitial();
            ads.CreateVideo();
            ads.CreateFullVideo();

            ads.LoadBanner();
            ads.LoadInterstitial();
            ads.LoadVideo();
            ads.LoadFullVideo();
        }
        else if (IsPayForAds && IsPass)
        {
            ads.CreateInterstitial();
            ads.CreateVideo();
            ads.CreateFullVideo();

            ads.LoadInterstitial();
            ads.LoadVideo();
            ads.LoadFullVideo();
        }
        else if (IsPass)
        {
            Tools.AddMsg("Load");
            ads.CreateBanner();
            ads.CreateInterstitial();
            ads.CreateVideo();
            ads.CreateFullVideo();

            ads.LoadBanner();
            ads.LoadInterstitial();
            ads.LoadVideo();
            ads.LoadFullVideo();
            Tools.AddMsg("End");
        }
    }
    /// <summary>
    /// Each PayLevel method only forwards both callbacks to the manager, which decides which one
    /// runs.
    /// </summary>
    public static void PayLevel_1(Action sucessCallBack, Action failedCallBack)
    {
        ads.PayLevel_1(sucessCallBack, failedCallBack);
    }
    public static void PayLevel_2(Action sucessCallBack, Action failedCallBack)
    {
        ads.PayLevel_2(sucessCallBack, failedCallBack);
    }
    public static void PayLevel_3(Action sucessCallBack, Action failedCallBack)
    {
        ads.PayLevel_3(sucessCallBack, failedCallBack);
    }
    public static void PayLevel_4(Action sucessCallBack, Action failedCallBack)
    {
        ads.PayLevel_4(sucessCallBack, failedCallBack);
    }
    public static void PayLevel_5(Action sucessCallBack, Action failedCallBack)
    {
        ads.PayLevel_5(sucessCallBack, failedCallBack);
    }
    public static void PayLevel_6(Action sucessCallBack, Action failedCallBack)
    {
        ads.PayLevel_6(sucessCallBack, failedCallBack);
    }
    public static void PayLevel_7(Action sucessCallBack, Action failedCallBack)
    {
        ads.PayLevel_7(sucessCallBack, failedCallBack);
    }
    public static void PayLevel_8(Action sucessCallBack, Action failedCallBack)
    {
        ads.PayLevel_8(sucessCallBack, failedCallBack);
    }
    public static void PayLevel_9(Action sucessCallBack, Action failedCallBack)
    {
        ads.PayLevel_9(sucessCallBack, failedCallBack);
    }
    public static void PayLevel_10(Action sucessCallBack, Action failedCallBack)
    {
        ads.PayLevel_10(sucessCallBack, failedCallBack);
    }
    public static void PayLevel_11(Action sucessCallBack, Action failedCallBack)
    {
        ads.PayLevel_11(sucessCallBack, failedCallBack);
    }
    public static void PayLevel_12(Action sucessCallBack, Action failedCallBack)
    {
        ads.PayLevel_12(sucessCallBack, failedCallBack);
    }

    /// <summary>
    /// 安全（可选）广告
    /// </summary>
    public static void ShowInterstitialForSafe(Action callBack)
    {
        // Returns without calling callBack, so callers must not wait on it when ads are gated off.
        if (IsFirstPacket)
            return;
        if (!IsHaveAds)
            return;

        if (IsPayForAds)
            return;

        if (IsPass || IsHaveNative)
        {
            // When no interstitial is loaded the call does nothing and callBack is never invoked.
            if (ads.IsInterstitialLoaded)
            {
                ads.ShowInterstitial(callBack);
            }
        }
    }

    /// <summary>
    /// 强制（必放）
    /// </summary>
    public static void ShowVideoForForce(Action callBack)
    {
        // Unlike the safe variant, IsPayForAds is not checked, so paid players still reach this.
        if (IsFirstPacket)
            return;
        if (!IsHaveAds)
            return;

        if (IsPass || IsHaveNative)
        {
            // Fallback order is full video, then video, then interstitial; for example, with no
            // full video but a video loaded, ShowVideo runs. If none is loaded, callBack is not
            // called.
            if (ads.IsFullVideoLoaded)
            {
                ads.ShowFullVideo(callBack);
            }
            else if (ads.IsVideoLoaded)
            {
                ads.ShowVideo(callBack);
            }
            else if (ads.IsInterstitialLoaded)
            {
                ads.ShowInterstitial(callBack);
            }
        }
    }

    public static bool IsVideoLoaded()
    {
        // Reads AdsManager.Instance directly instead of ads, so a manager set through the setter
        // is not consulted, and no flags are checked.
        if (AdsManager.Instance.IsInterstitialLoaded
           || AdsManager.Instance.IsFullVideoLoaded
           || AdsManager.Instance.IsVideoLoaded)
        {
            return true;
        }
        return false;
    }

    public static bool JudgeAds()
    {
        if (IsHaveAds && IsPass)
            return true;
        // Native returns true even when IsHaveAds is false.
        if (IsHaveNative)
            return true;
        return false;
    }
}
