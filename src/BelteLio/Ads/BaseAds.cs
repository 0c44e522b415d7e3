/*
 * Wraps the current Unity Android activity and forwards pay, banner, interstitial, video and
 * full-screen video requests to Java methods on it by name. Each ad type follows the same pattern.
 * A listener is created on first use, and a Create call hands Java a ListenerProxy around that
 * listener. Load and Show calls store the caller's actions on the listener and invoke the Java
 * method, and a Close call ends it. Subclasses choose prices and listener types through the
 * virtual PayLevel and Create...Listener methods, and must implement SetPayCallBack.
 */
using UnityEngine;
using System;
using BelteLio.Ads;

namespace BelteLio.Ads
{
    public abstract class BaseAds
    {
        /// <summary>
        /// Handle to Unity's player class, read once to fetch the static currentActivity.
        /// </summary>
        AndroidJavaClass jc;
        public AndroidJavaObject activy;
        /// <summary>
        /// Resolves the activity once, at construction. Every later Java call in this class and its
        /// subclasses goes through activy, so construction needs the Unity Android player.
        /// </summary>
        public BaseAds()
        {
            jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activy = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        /// <summary>
        /// Each read calls the Java method again. The result is not cached, so it reflects the
        /// current load state.
        /// </summary>
        public bool IsInterstitialLoaded
        {
            get
            {
                return activy.Call<bool>("IsInterstitialLoaded");

            }
        }
        public bool IsVideoLoaded
        {
            get
            {
                return activy.Call<bool>("IsVideoLoaded");
            }
        }
        public bool IsFullVideoLoaded
        {
            get
            {
                return activy.Call<bool>("IsFullVideoLoaded");
            }
        }
        #region 支付
        /// <summary>
        /// Created on first access to PayListener and kept for the object's lifetime, so all pay
        /// requests share one listener and its stored callbacks.
        /// </summary>
        BaseListener _payListener;
        public BaseListener PayListener
        {
            get
            {
                if (_payListener == null)
                {
                    _payListener = CreatePayListener();
                }
                return _payListener;
            }
        }
        protected virtual BaseListener CreatePayListener()
        {
            return new BaseListener();
        }


        /// <summary>
        /// Hands Java a ListenerProxy that wraps PayListener. This is the only place in this class
        /// where the pay listener is passed to Java, so the callbacks stored by Pay depend on this
        /// call having been made.
        /// </summary>
        public void CreatePay()
        {
            activy.Call("CreatePay", new ListenerProxy(PayListener));
        }
        /// <summary>
        /// Does nothing here. HuaweiAds overrides it to store a callback for "CheckPay" events.
        /// </summary>
        public virtual void SetCheckPayOffine(Action<string[]> callBack)
        {

        }

        /// <summary>
        /// Calls doPay first and then stores the callbacks through SetPayCallBack. The new pair
        /// overwrites the pair from any earlier Pay, so two purchases started back to back both
        /// report to the latest pair.
        /// </summary>
        protected void Pay(string amount, string desc, string title, Action scucesCallBack, Action failedCallBack)
        {
            activy.Call("doPay", amount, desc, title);
            SetPayCallBack(scucesCallBack, failedCallBack);
        }
        protected abstract void SetPayCallBack(Action scucesCallBack, Action failedCallBack);

        /// <summary>
        /// Default amounts are whole-number strings, for example "200" for level 1. BaiDuAds,
        /// HuaweiAds, Common1Ads and Common2Ads override them with decimal strings such as "2.00".
        /// </summary>
        public virtual void PayLevel_1(Action scucesCallBack, Action failedCallBack)
        {
            Pay("200", "金币获取", "1600金币", scucesCallBack, failedCallBack);
        }
        public virtual void PayLevel_2(Action scucesCallBack, Action failedCallBack)
        {
            Pay("600", "金币获取", "5200金币", scucesCallBack, failedCallBack);
        }
        public virtual void PayLevel_3(Action scucesCallBack, Action failedCallBack)
        {
            Pay("1000", "金币获取", "9200金币", scucesCallBack, failedCallBack);
        }
        public virtual void PayLevel_4(Action scucesCallBack, Action failedCallBack)
        {
            Pay("1800", "金币获取", "17000金币", scucesCallBack, failedCallBack);
        }
        public virtual void PayLevel_5(Action scucesCallBack, Action failedCallBack)
        {

            Pay("3000", "金币获取", "30000金币", scucesCallBack, failedCallBack);
        }
        public virtual void PayLevel_6(Action scucesCallBack, Action failedCallBack)
        {
            Pay("5000", "金币获取", "53000金币", scucesCallBack, failedCallBack);
        }
        public virtual void PayLevel_7(System.Action scucesCallBack, System.Action failedCallBack)
        {
            Pay("100", "皮肤获取", "小刀皮肤1", scucesCallBack, failedCallBack);

        }
        public virtual void PayLevel_8(System.Action scucesCallBack, System.Action failedCallBack)
        {
            Pay("100", "皮肤获取", "小刀皮肤2", scucesCallBack, failedCallBack);

        }
        public virtual void PayLevel_9(System.Action scucesCallBack, System.Action failedCallBack)
        {
            Pay("100", "皮肤获取", "小刀皮肤3", scucesCallBack, failedCallBack);

        }

        public virtual void PayLevel_10(System.Action scucesCallBack, System.Action failedCallBack)
        {
            Pay("1", "商品描述10", "商品名称10", scucesCallBack, failedCallBack);
        }
        public virtual void PayLevel_11(System.Action scucesCallBack, System.Action failedCallBack)
        {
            Pay("1", "商品描述11", "商品名称11", scucesCallBack, failedCallBack);
        }

        public virtual void PayLevel_12(System.Action scucesCallBack, System.Action failedCallBack)
        {
            Pay("600", "去广告", "去广告", scucesCallBack, failedCallBack);
        }

        #endregion


        #region 横幅
        /// <summary>
        /// Same create-on-first-access, single-instance pattern as the pay listener. CreateBanner
        /// and LoadBanner both use this one listener.
        /// </summary>
        BaseListener _bannerListener;
        public BaseListener BannerListener
        {
            get
            {
                if (_bannerListener == null)
                {
                    _bannerListener = CreateBannerListener();
                }
                return _bannerListener;
            }
        }
        protected virtual BaseListener CreateBannerListener()
        {
            return new BaseListener();
        }
        public void CreateBanner()
        {
            activy.Call("CreateBanner", new ListenerProxy(BannerListener));
        }
        /// <summary>
        /// Stores both actions on the shared banner listener before asking Java to load, so they
        /// are already in place when loading starts. Any actions from an earlier LoadBanner are
        /// replaced.
        /// </summary>
        public virtual void LoadBanner(Action errorCloseCallBack, Action closeCallBack)
        {
            BannerListener.ErrorCallBack = errorCloseCallBack;
            BannerListener.CloseCallBack = closeCallBack;
            activy.Call("LoadBanner");
        }
        public virtual void ShowBanner()
        {
            activy.Call("ShowBanner");
        }
        public virtual void CloseBanner()
        {
            activy.Call("CloseBanner");
        }
        #endregion

        #region 插屏
        BaseListener _interstitialListener;
        public BaseListener InterstitialListener
        {
            get
            {
                if (_interstitialListener == null)
                {
                    _interstitialListener = CreateInterstitialListener();
                }
                return _interstitialListener;
            }
        }
        protected virtual BaseListener CreateInterstitialListener()
        {
            return new BaseListener();
        }
        public virtual void CreateInterstitial()
        {
            activy.Call("CreateInterstitial", new ListenerProxy(InterstitialListener));

        }
        public virtual void LoadInterstitial(Action errorCloseCallBack, Action closeCallBack)
        {
            InterstitialListener.ErrorCallBack = errorCloseCallBack;
            InterstitialListener.CloseCallBack = closeCallBack;
            activy.Call("LoadInterstitial");
        }
        /// <summary>
        /// Only FinishedCallBack is set here. The error and close actions stored by
        /// LoadInterstitial stay on the listener.
        /// </summary>
        public virtual void ShowInterstitial(Action callBack)
        {
            InterstitialListener.FinishedCallBack = callBack;
            activy.Call("ShowInterstitial");
        }

        public virtual void CloseInterstitial()
        {
            activy.Call("CloseInterstitial");
        }
        #endregion

        #region 视频

        /// <summary>
        /// Reads the VideoListener property, which creates the listener if LoadVideo or ShowVideo
        /// has not already done so.
        /// </summary>
        public virtual void CreateVideo()
        {
            activy.Call("CreateVideo", new ListenerProxy(VideoListener));
        }
        BaseListener _videoListener;
        public BaseListener VideoListener
        {
            get
            {
                if (_videoListener == null)
                {
                    _videoListener = CreateVideoListener();
                }
                return _videoListener;
            }
        }
        protected virtual BaseListener CreateVideoListener()
        {
            return new BaseListener();
        }
        public virtual void LoadVideo(Action errorCloseCallBack, Action closeCallBack)
        {
            VideoListener.ErrorCallBack = errorCloseCallBack;
            VideoListener.CloseCallBack = closeCallBack;
            activy.Call("LoadVideo");
        }

        /// <summary>
        /// Sets the success and failure actions and then asks Java to show the video. The error and
        /// close actions from LoadVideo stay in place.
        /// </summary>
        public virtual void ShowVideo(Action actionReward, Action failedReward)
        {
            VideoListener.SucessCallBack = actionReward;
            VideoListener.FailedCallBack = failedReward;
            activy.Call("ShowVideo");
        }
        public virtual void CloseVideo()
        {
            activy.Call("CloseVideo");
        }
        #endregion
        #region FullVideo
        public virtual void CreateFullVideo()
        {
            activy.Call("CreateFullVideo", new ListenerProxy(FullVideoListener));
        }
        BaseListener _fullvideoListener;
        public BaseListener FullVideoListener
        {
            get
            {
                if (_fullvideoListener == null)
                {
                    _fullvideoListener = CreateFullVideoListener();
                }
                return _fullvideoListener;
            }
        }
        protected virtual BaseListener CreateFullVideoListener()
        {
            return new BaseListener();
        }
        public virtual void LoadFullVideo(Action errorCloseCallBack, Action closeCallBack)
        {

            activy.Call("LoadFullVideo");
            FullVideoListener.ErrorCallBack = errorCloseCallBack;
            FullVideoListener.CloseCallBack = closeCallBack;
        }

        /// <summary>
        /// Only FinishedCallBack is replaced. The actions set by LoadFullVideo remain on the shared
        /// listener.
        /// </summary>
        public virtual void ShowFullVideo(Action callBack)
        {
            FullVideoListener.FinishedCallBack = callBack;
            activy.Call("ShowFullVideo");
        }
        public virtual void CloseFullVideo()
        {
            activy.Call("CloseFullVideo");
        }
        #endregion
        #region 游戏通用
        /// <summary>
        /// Calls the Java exitGame method. HuaweiAds adds a quit panel after this call, while
        /// Common1Ads and Common2Ads replace it with the panel alone.
        /// </summary>
        public virtual void ExitGame()
        {
            activy.Call("exitGame");
        }
        /// <summary>
        /// Does nothing by default. Common1Ads and Common2Ads override it to send "1" or "0" to
        /// Java.
        /// </summary>
        public virtual void SaveSplash(bool useSplash)
        {

        }

        /// <summary>
        /// Does nothing by default. HuaweiAds forwards it to the Java GetOrderDetail method.
        /// </summary>
        public virtual void GetOrderDetail()
        {
        }
        public virtual void TestPay()
        {

        }
        #endregion
    }
}
