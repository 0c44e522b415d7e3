/*
 * Forwards SDK calls from the game to an SdkBase implementation. It lives on a lazily created
 * GameObject that is kept across scene loads. Events are recorded with names from DefineSdkEvent,
 * and value maps are converted to a Java HashMap. Banners depend on GameMgr flags, and video or
 * interstitial ads go through SELVADORAds. OnResponseClient turns numeric message strings into
 * EnumCallMsg values and updates GameMgr's login state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SDKConroller : MonoBehaviour {
    public static bool UseWifiLogin = false;
    public static bool UseFBLogin = false;

    /// <summary>
    /// The singleton's GameObject is given this name when Instance creates it.
    /// </summary>
    private const string JavaInvokeUnityGoName = "SDKConntroller";
    private SdkBase _sdkApi;
    private static SDKConroller _instance;
    private AndroidJavaObject _mapData = null;
    private bool _lastIsVideo;

    public static SDKConroller Instance {
        get {
            if (_instance == null)
            {
                var go = new GameObject(JavaInvokeUnityGoName);
                // AddComponent runs Awake right away on the new active GameObject, so _sdkApi is
                // set before Instance returns.
                _instance = go.AddComponent<SDKConroller>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
    }

    void Awake () {
        _sdkApi = new SdkForAndroid();
    }

    public void Init() {
        DebugUtil.Info("开始初始化", true);
        _sdkApi.Init();
    }

    public void RecordEventCnt(DefineSdkEvent eventName) {
        _sdkApi.RecordEventCnt(eventName.ToString());
    }

    public void RecordEventValue(DefineSdkEvent eventName, Dictionary<string, string> dicVal) {
        AndroidJavaObject arg = DicToMap(dicVal);
        _sdkApi.RecordEventData(eventName.ToString(), arg);
    }

    /// <summary>
    /// One HashMap is reused and cleared on each call, so a map returned earlier is overwritten by
    /// the next call. A null dictionary gives null.
    /// </summary>
    AndroidJavaObject DicToMap(Dictionary<string, string> dictionary) {
        if (dictionary == null) return null;
        if (_mapData == null)
        {
            _mapData = new AndroidJavaObject("java.util.HashMap");
        }
        _mapData.Call("clear");
        foreach (var pair in dictionary)
        {
            // Call<string> is used because put returns the previous value for the key.
            _mapData.Call<string>("put", pair.Key, pair.Value);
        }
        return _mapData;
    }

    public void ShowBanner()
    {
        // The banner is shown only when banners are enabled and neither the Google nor the Poly
        // ads flag is set. HideBanner uses the same check.
        if (GameMgr.Instance.IsShowBanner&&GameMgr.Instance.IsUseGoogleAds==false&&GameMgr.Instance.IsUsePolyAds==false)
        {
            _sdkApi.ShowBanner();
        }
    }
    public void HideBanner()
    {
        if (GameMgr.Instance.IsShowBanner && GameMgr.Instance.IsUseGoogleAds == false && GameMgr.Instance.IsUsePolyAds == false)
        {
            _sdkApi.HideBanner();
        }
    }
    public void ShowPopupAd()
    {
    }

    public void ShowPopupAdOrVideo(bool isRewardVideo = true, Action finishHandle = null, Action notFinishHandle = null)
    {
        // True plays a forced video, false plays an interstitial. finishHandle goes to either one.
        if (isRewardVideo)
            SELVADORAds.ShowVideoForForce(finishHandle);
        else
            SELVADORAds.ShowInterstitialForSafe(finishHandle);

    }

    /// <summary>
    /// 此接口用于初始化参数使用
    /// </summary>
    public void InitAd()
    {
    }

    public void OnResponseClient(string msg){
        // msg must be integer text, for example "2", which gives LoginSuccess. Non-numeric text
        // makes Convert.ToInt32 throw, and ids other than the two login results are ignored.
        EnumCallMsg msgId = (EnumCallMsg)Convert.ToInt32(msg);
        switch (msgId){
        case EnumCallMsg.LoginSuccess:
            GameMgr.IsLoginSuccess = true;
            GameMgr.IsLogining = false;
            if (AfterLoginSuccess != null) AfterLoginSuccess();
            break;
        case EnumCallMsg.LoginFail:
            GameMgr.IsLoginSuccess = false;
            GameMgr.IsLogining = false;
            UITip.Instance.ShowTip("登陆失败");
            break;
        }
    }
    /// <summary>
    /// The values are implicit indexes from InitSuccess 0 to GameExit 14, so the order must match
    /// the numbers sent in msg.
    /// </summary>
    public enum EnumCallMsg {
        InitSuccess,
        InitFail,
        LoginSuccess,
        LoginFail,
        LoginCancel,
        LogoutSuccess,
        LogoutFail,
        PaySuccess,
        PayFailed,
        PayCancel,
        PayOrderSubmitted,
        PayArgsError,
        LoginSwitch,
        GameContinue,
        GameExit,
    }

    Action AfterLoginSuccess;
    /// <summary>
    /// The callback is stored for OnResponseClient and also invoked at once, so it runs before any
    /// login result arrives.
    /// </summary>
    public void Login(Action afterLoginSuccess) {
        AfterLoginSuccess = afterLoginSuccess;
        if (afterLoginSuccess != null) afterLoginSuccess();
        return;

    }

    #region RewardVideo

	public void InitializeAd()
	{
		
	}

    void RequestInterstitialAd()
	{

	}


	void ShowInterstitialAd()
	{
	}
	#endregion
}
