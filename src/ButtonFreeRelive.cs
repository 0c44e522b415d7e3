/*
 * Drives a watch-a-video-to-revive button, whose video material stays hidden and whose loading
 * spinner turns until a video is ready. A click shows a forced video, and its callback sets the
 * shared ReliveData.isRelive flag and calls the overridable Relive hook. After a revive, enabling
 * the object again keeps the button disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;
using UnityEngine.Advertisements;
using BelteLio.Ads;


/// <summary>
/// 挂你失败 -> 看视频复活
/// </summary>
public class ButtonFreeRelive : MonoBehaviour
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

	void OnEnable()
	{
		if(ReliveData.isRelive)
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

		AdsManager.Instance.LoadFullVideo();
	}

	void Awake()
	{
		// Clearing the shared flag here means each new instance starts with the revive offer
		// available.
		ReliveData.isRelive = false;

		buttonFreeRevive = GetComponent<Button>();
		buttonVideoMaterial = buttonFreeRevive.image.material;
		buttonFreeRevive.image.material = null;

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
	void ButtonFreeRevive_OnClick()
	{
		SELVADORAds.ShowVideoForForce(ClickAdsToRevive);
	}

	public virtual void ClickAdsToRevive()
	{
		ReliveData.isRelive = true;
		Relive();
	}

	protected virtual void Relive(){}

	void OnDestroy()
	{
	}

	void Update()
	{
		if (imageLoading.gameObject.activeInHierarchy)
		{
			time += Time.deltaTime;

			// Example: with a 5-second limit, the spinner turns at 180 degrees per second for
			// about two and a half turns before the no-video text appears.
			if (time < ReliveData.loadAdLimitTime)
			{
				if (SELVADORAds.IsVideoLoaded())
				{
					// The spinner is not hidden here, so this branch runs again every frame while
					// a video stays loaded, holding time at zero.
					buttonFreeRevive.image.material = buttonVideoMaterial;
					imageLoading.transform.localEulerAngles = new Vector3(0, 0, 0);
					time = 0;
					textContent.text = LanguageDefine.Get(LanguageKey.LookAdsGet);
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
				// On timeout the spinner is hidden, which stops this polling until something
				// activates the spinner again.
				textContent.text = LanguageDefine.Get(LanguageKey.NoVideo);

				time = 0;
				imageLoading.gameObject.SetActive(false);
				buttonFreeRevive.interactable = false;
			}
		}
	}
}
