/*
 * Drives a watch-a-video-to-revive button much like the relive button. It differs in two ways:
 * Awake does not reset the shared revive flag, and the button unlocks when either an interstitial
 * or a video is loaded. A click shows a forced video, and its callback sets ReliveData.isRelive
 * and calls the Relive hook.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;
using UnityEngine.Advertisements;
using BelteLio.Ads;


/// <summary>
/// 挂你失败 -> 看视频复活
/// </summary>
public class ButtonFreeRevive : MonoBehaviour
{
	Material buttonVideoMaterial;
	public Image imageLoading;
	public Image imageLoadAd;

	public Transform uiPlayerAgainPanel;
	public Transform playerParent;
	Button buttonFreeRevive;

	public Text textContent;

	float time = 0;

	int clickAdsTimes;

	void Awake()
	{
		buttonFreeRevive = GetComponent<Button>();
		buttonVideoMaterial = buttonFreeRevive.image.material;
		buttonFreeRevive.image.material = null;

		// The flag is not reset here, so an earlier revive leaves a newly created button disabled
		// with the ad badge hidden.
		if (ReliveData.isRelive)
		{
			buttonFreeRevive.interactable = false;
			imageLoadAd.gameObject.SetActive( false);
		}
		else
		{
			buttonFreeRevive.interactable = true;
			imageLoadAd.gameObject.SetActive(true);
		}

		buttonFreeRevive.onClick.AddListener(ButtonFreeRevive_OnClick);
	}

	private void OnLoadADFinished()
	{
		ReliveData.isRelive = true;
		buttonFreeRevive.interactable = false;
		Relive();
	}

	void OnEnable()
	{
		if (ReliveData.isRelive)
		{
			buttonFreeRevive.image.material = null;
			buttonFreeRevive.interactable = false;
			imageLoadAd.gameObject.SetActive(false);
		}
		else
		{
			buttonFreeRevive.interactable = true;
			imageLoadAd.gameObject.SetActive(true);
		}
	}

	void ButtonFreeRevive_OnClick()
	{
		SELVADORAds.ShowVideoForForce(ClickAdsToRevive);
	}

	public  void ClickAdsToRevive()
	{
		ReliveData.isRelive = true;
		Relive();
	}

	/// <summary>
	/// Empty here; a subclass can override it to act on the revive.
	/// </summary>
	protected virtual void Relive(){}

	void OnDestroy()
	{
	}

	void Update()
	{
		if (imageLoading.gameObject.activeInHierarchy)
		{
			time += Time.deltaTime;

			if (time < ReliveData.loadAdLimitTime)
			{
				if (AdsManager.Instance.IsInterstitialLoaded || AdsManager.Instance.IsVideoLoaded)
				{
					buttonFreeRevive.image.material = buttonVideoMaterial;
					imageLoading.transform.localEulerAngles = new Vector3(0, 0, 0);
					time = 0;
					// Hiding the spinner ends the Update polling as soon as an ad is ready.
					imageLoading.gameObject.SetActive(false);
					imageLoadAd.gameObject.SetActive(false);
					buttonFreeRevive.interactable = true;
				}
				else
				{
					imageLoading.transform.Rotate(0, 0, -Time.deltaTime * 180);
				}
			}
			else
			{
				textContent.text = LanguageDefine.Get(LanguageKey.NoVideo);

				// Time is reset so that a later spinner activation starts a full new wait.
				time = 0;
				imageLoading.gameObject.SetActive(false);
				buttonFreeRevive.interactable = false;
			}
		}
	}
}
