/*
 * Pay-result hook for BaseAds. The nested _PayListener holds the caller's two actions, set through
 * SetPayCallBack, and runs one of them when the native side reports "Sucess" or "Failed".
 */
using System;
using BelteLio.Ads;

namespace BelteLio.Ads
{
    public class QihooAds : BaseAds
    {
        protected override BaseListener CreatePayListener()
        {
            return new _PayListener();
        }

        /// <summary>
        /// The cast throws InvalidCastException unless PayListener is the _PayListener from
        /// CreatePayListener.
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
            /// Actions are not cleared, so a repeated event runs them again. Null actions and other
            /// names are skipped.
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
            }
        }
    }
}
