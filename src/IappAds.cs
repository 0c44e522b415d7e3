using UnityEngine;
using BelteLio.Ads;
using System;

/// <summary>
/// Pay-result hook for BaseAds. The nested _PayListener keeps the caller's success and failure
/// actions from SetPayCallBack and runs them on the native "Sucess" or "Failed" events. The other
/// nested listeners ignore every event.
/// </summary>
public class IappAds : BelteLio.Ads.BaseAds
{
    protected override BaseListener CreatePayListener()
    {
        return new _PayListener();
    }

    /// <summary>
    /// The cast throws InvalidCastException unless PayListener is this class's _PayListener.
    /// </summary>
    protected override void SetPayCallBack(Action scucesCallBack, Action failedCallBack)
    {
        ((_PayListener)PayListener).SetCallBack(scucesCallBack, failedCallBack);
    }

    class _PayListener : BaseListener
    {

        Action scucesCallBack;
        Action failedCallBack;

        public void SetCallBack(Action scucesCallBack, Action failedCallBack)
        {
            this.scucesCallBack = scucesCallBack;
            this.failedCallBack = failedCallBack;
        }

        /// <summary>
        /// Actions are not cleared after they run, so repeated events fire them again until
        /// SetCallBack replaces them.
        /// </summary>
        public override void onEvent(string adtype, string eventName, string paramString)
        {
            if (eventName == "Sucess")
            {
                if (scucesCallBack != null)
                {
                    scucesCallBack();
                }
            }
            else if (eventName == "Failed")
            {
                if (failedCallBack != null)
                {
                    failedCallBack();
                }
            }
            else if (eventName == "CheckPay")
            {
                string[] s = paramString.Split('-');
            }
        }
    }

    /// <summary>
    /// This override has an empty body, so none of BaseListener's callback properties ever fire for
    /// it.
    /// </summary>
    class _BannerListener : BaseListener
    {
        public override void onEvent(string adtype, string eventName, string paramString)
        {
        }
    }

    class _InterstitialListener : IListener
    {
        public void onEvent(string adtype, string eventName, string paramString)
        {
        }
    }

    class _VideoListener : IListener
    {
        public void onEvent(string adtype, string eventName, string paramString)
        {
        }
    }

}
