/*
 * Publishes the most recently awakened component through the static instance field.
 */
using UnityEngine;
using AppAdvisory.BallX;

using BelteLio.Ads;

public class AdmobIntAds : MonoBehaviour {
    public static AdmobIntAds instance;
	void Awake(){
		instance = this;
	}

	public void ShowInterstitialAd(){
    }
}
