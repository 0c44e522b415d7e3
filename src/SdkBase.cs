/*
 * Provides the default SDK interface, whose methods are empty except Login. Login reports
 * LoginSuccess to SDKConroller.OnResponseClient as the enum's integer text, so the login callback
 * fires without a platform SDK.
 */
using UnityEngine;
using System;

public class SdkBase  {
	public virtual void Init(int flag = 0) {
	}

	public virtual void Login() {
		SDKConroller.Instance.OnResponseClient(((int)SDKConroller.EnumCallMsg.LoginSuccess).ToString());
	}

	public virtual void RecordEventCnt(String eventName) {
	}

	public virtual void RecordEventData(string eventName, AndroidJavaObject mapData) {
	}

	public virtual void ShowBanner() {
	}

	public virtual void HideBanner() {
	}

	public virtual void ShowPopupAd() {
	}

	public virtual void ClosePopupAd() {
	}

	public virtual void InitAd(int adType) {
	}

	public virtual void InitWifiAdParam(string appId, string secretId, string channelId,string bannerId,string interstitialId) {
	}


}
