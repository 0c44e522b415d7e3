/*
 * Adapts the BaseAds pay flow with decimal price strings and a pay listener that runs the caller's
 * success or failure action by event name. Exit opens QuitGamePanel without calling the Java
 * exitGame method. The splash setting is sent to Java as the string "1" or "0".
 */
using System;
using UnityEngine;
using BelteLio.Ads;
/// <summary>
/// Declared in the global namespace rather than BelteLio.Ads, and reaches BaseAds through the using
/// directive.
/// </summary>
public class Common1Ads : BaseAds
{
    protected override BaseListener CreatePayListener()
    {
        return new _PayListener();
    }
    /// <summary>
    /// The cast succeeds because CreatePayListener here returns a _PayListener, which PayListener
    /// keeps. Each call replaces the previous pair of callbacks.
    /// </summary>
    protected override void SetPayCallBack(Action scucesCallBack, Action failedCallBack)
    {
        (PayListener as _PayListener).SetCallBack(scucesCallBack, failedCallBack);
    }
    /// <summary>
    /// The prices, descriptions and titles match the BaiDuAds and HuaweiAds tables. Each class
    /// holds its own copy, so changing one table leaves the others as they are.
    /// </summary>
    public override void PayLevel_1(Action scucesCallBack, Action failedCallBack)
    {
        Pay("2.00", "金币获取", "1600金币", scucesCallBack, failedCallBack);
    }
    public override void PayLevel_2(Action scucesCallBack, Action failedCallBack)
    {
        Pay("6.00", "金币获取", "5200金币", scucesCallBack, failedCallBack);
    }
    public override void PayLevel_3(Action scucesCallBack, Action failedCallBack)
    {
        Pay("10.00", "金币获取", "9200金币", scucesCallBack, failedCallBack);
    }
    public override void PayLevel_4(Action scucesCallBack, Action failedCallBack)
    {
        Pay("18.00", "金币获取", "17000金币", scucesCallBack, failedCallBack);
    }
    public override void PayLevel_5(Action scucesCallBack, Action failedCallBack)
    {

        Pay("30.00", "金币获取", "30000金币", scucesCallBack, failedCallBack);
    }
    public override void PayLevel_6(Action scucesCallBack, Action failedCallBack)
    {
        Pay("50.00", "金币获取", "53000金币", scucesCallBack, failedCallBack);
    }
    public override void PayLevel_7(System.Action scucesCallBack, System.Action failedCallBack)
    {
        Pay("1.00", "皮肤获取", "小刀皮肤1", scucesCallBack, failedCallBack);

    }
    public override void PayLevel_8(System.Action scucesCallBack, System.Action failedCallBack)
    {
        Pay("1.00", "皮肤获取", "小刀皮肤2", scucesCallBack, failedCallBack);

    }
    public override void PayLevel_9(System.Action scucesCallBack, System.Action failedCallBack)
    {
        Pay("1.00", "皮肤获取", "小刀皮肤3", scucesCallBack, failedCallBack);

    }

    public override void PayLevel_10(System.Action scucesCallBack, System.Action failedCallBack)
    {
        Pay("1", "商品描述10", "商品名称10", scucesCallBack, failedCallBack);
    }
    public override void PayLevel_11(System.Action scucesCallBack, System.Action failedCallBack)
    {
        Pay("1", "商品描述11", "商品名称11", scucesCallBack, failedCallBack);
    }

    public override void PayLevel_12(System.Action scucesCallBack, System.Action failedCallBack)
    {
        Pay("6.00", "去广告", "去广告", scucesCallBack, failedCallBack);
    }
    /// <summary>
    /// Replaces the base Java exitGame call, so nothing is sent to Java here. Only
    /// QuitGamePanel.OpenPanel runs.
    /// </summary>
    public override void ExitGame()
    {
        QuitGamePanel.OpenPanel();
    }
    /// <summary>
    /// Sends the flag as a string, so SaveSplash(true) calls Java SaveSplash("1") and
    /// SaveSplash(false) calls SaveSplash("0").
    /// </summary>
    public override void SaveSplash(bool useSplash)
    {
        if (useSplash)
        {
            activy.Call("SaveSplash", "1");
        }
        else
        {
            activy.Call("SaveSplash", "0");
        }
    }
    private class _PayListener : BaseListener
    {
        Action scucesCallBack;
        Action failedCallBack;

        public void SetCallBack(Action scucesCallBack, Action failedCallBack)
        {
            this.scucesCallBack = scucesCallBack;
            this.failedCallBack = failedCallBack;
        }

        /// <summary>
        /// Callbacks stay set after they fire, so a repeated "Sucess" event runs the same action
        /// again. A null action makes its matching event do nothing.
        /// </summary>
        public override void onEvent(string adtype, string eventName, string paramString)
        {
            if (eventName == "Sucess" && scucesCallBack != null)
            {
                scucesCallBack();
            }
            else if (eventName == "Failed" && failedCallBack != null)
            {
                failedCallBack();
            }
            else if (eventName == "CheckPay")
            {
                string[] data = paramString.Split('-');
            }
        }
    }


    private class _BannerListener : BaseListener
    {
        public override void onEvent(string adtype, string eventName, string paramString)
        {

        }
    }


    private class _InterstitialListener : IListener
    {
        public void onEvent(string adtype, string eventName, string paramString)
        {

        }
    }


    private class _VideoListener : IListener
    {
        public void onEvent(string adtype, string eventName, string paramString)
        {
        }
    }
}
