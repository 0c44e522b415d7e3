using UnityEngine;
using UnityEngine.UI;

public class Game2048_ButtonFreeRevive : MonoBehaviour
{
	/// <summary>
	/// The text coin.
	/// </summary>
	public Text textCoin;

	/// <summary>
	/// The button video material.
	/// </summary>
	private Material buttonVideoMaterial;

	/// <summary>
	/// The image loading.
	/// </summary>
	public Image imageLoading;

	/// <summary>
	/// The load ad.
	/// </summary>
	public Image imageLoadAd;

	/// <summary>
	/// The mgr2048.
	/// </summary>
	private GameMgr2048 mgr2048;

	/// <summary>
	/// The game manager.
	/// </summary>
	public GameObject gameManager;

	/// <summary>
	/// The button free revive.
	/// </summary>
	private Button buttonFreeRevive;

	/// <summary>
	/// The time.
	/// </summary>
	private float time = 0;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake ()
	{
		mgr2048 = gameManager.GetComponent<GameMgr2048> ();
		buttonFreeRevive = GetComponent<Button> ();
		// The video material is stashed and removed so the button looks plain until Update sees a
		// loaded video and puts it back.
		buttonVideoMaterial = buttonFreeRevive.image.material;
		buttonFreeRevive.image.material = null;
		buttonFreeRevive.onClick.AddListener (ButtonFreeRevive_OnClick);

		// The static flag survives the scene reload in Relive. After one revive in 2048, the
		// button stays disabled and the ad image stays hidden.
		if (ReliveData.isGame2048Relive) {
			buttonFreeRevive.interactable = false;
			imageLoadAd.gameObject.SetActive (false);
		} else {
			buttonFreeRevive.interactable = true;
			imageLoadAd.gameObject.SetActive (true);
		}
	}

	private void OnEnable ()
	{
		if (ReliveData.isGame2048Relive) {
			buttonFreeRevive.image.material = null;
			buttonFreeRevive.interactable = false;
			imageLoadAd.gameObject.SetActive (false);
		} else {
			buttonFreeRevive.interactable = true;
			imageLoadAd.gameObject.SetActive (true);
		}

		if (GameMgr.isHaveAds && !BelteLio.Ads.AdsManager.Instance.IsFullVideoLoaded) {
			BelteLio.Ads.AdsManager.Instance.LoadFullVideo ();
		}
	}

	/// <summary>
	/// Buttons the free revive on click.
	/// </summary>
	void ButtonFreeRevive_OnClick ()
	{
		// OnLoadAdFinished is passed as the callback, so the revive happens only when the ad call
		// invokes it.
		SELVADORAds.ShowVideoForForce (OnLoadAdFinished);
	}

	/// <summary>
	/// Raises the load ad finished event.
	/// </summary>
	void OnLoadAdFinished ()
	{
		ReliveData.isRelive = true;
		Relive ();
	}

	/// <summary>
	/// Relive this instance.
	/// </summary>
	void Relive ()
	{
		// SceneMgr is needed to reload the level. Without it only an error is logged and no reload
		// happens, although isRelive was already set.
		if (SceneMgr.Instance != null) {
			ReliveData.isGame2048Relive = true;
			// The score is saved before the async reload so it carries into the restarted game.
			mgr2048.SaveTotalScore ();
			SceneMgr.Instance.LoadSceneAsync ("Game2048", true);
		} else {
			DebugUtil.Error ("从_Init场景启动", true);
		}
	}

	void OnDestroy ()
	{
	}

	void Update ()
	{
		// While the spinner is visible, this polls for a video for up to loadAdLimitTime seconds
		// and spins the spinner 180 degrees per second.
		if (imageLoading.gameObject.activeInHierarchy) {
			time += Time.deltaTime;

			if (time < ReliveData.loadAdLimitTime) {
				if (SELVADORAds.IsVideoLoaded ()) {
					buttonFreeRevive.image.material = buttonVideoMaterial;
					imageLoading.transform.localEulerAngles = new Vector3 (0, 0, 0);
					time = 0;
					textCoin.text = LanguageDefine.Get (LanguageKey.GoldRevive);
					imageLoadAd.gameObject.SetActive (false);
					buttonFreeRevive.interactable = true;
				} else {
					imageLoading.transform.Rotate (0, 0, -Time.deltaTime * 180);
				}
			} else {
				// On timeout the spinner is hidden, which stops this polling until something shows
				// it again.
				textCoin.text = LanguageDefine.Get (LanguageKey.NoVideo);
				time = 0;
				imageLoading.gameObject.SetActive (false);
				buttonFreeRevive.interactable = false;
			}
		}
	}
}
