/*
 * Drives a shop panel. On Awake it finds its buttons and labels by child name, wires each one to a
 * purchase, ad or close action, and uses the SELVADORAds flags to choose which sections show. Coin
 * packs and the rewarded video add coins through CoinSystem. They then play a CoinsEffect from the
 * pressed button (orginTrans) to the coin label (targetTrans) and raise tip and coin-refresh
 * events. The three knife offers come from GetSkins on the first run or LoadSkin afterwards. Both
 * fill skinsList and GameMgr.Instance.unLockSkinList and persist the choice in PlayerPrefs. While
 * enabled, the panel sits in GameMgr's window list.
 */
using GameCore;
using MiniGamesHall;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BelteLio.Ads;

/// <summary>
/// 商城UI控制
/// </summary>
public class StoreUI : MonoBehaviour
{

	private Button buttonHome;

	private Button buttonMoveAds;

	private Button buttonClickAds;

	private Button buttonPay2;

	private Button buttonPay6;

	private Button buttonPay10;

	private Button buttonPay18;

	private Button buttonPay30;

	private Button buttonPay50;

	private Button btnPaySkin1;

	private Button btnPaySkin2;

	private Button btnPaySkin3;

	private Button payForSkin01;

	/// <summary>
	/// Overwritten in Awake by the child named "CoinScrollView", so any Inspector value is
	/// replaced.
	/// </summary>
	public GameObject ads;

	private GameObject mask;

	private Text textCoins;

	private GameObject skinGo;

	/// <summary>
	/// Start point of the coin animation. Each handler sets it before its payment or video starts,
	/// and the later reward callback reads it.
	/// </summary>
	private Transform orginTrans;

	private Transform targetTrans;

	/// <summary>
	/// Sprite names of the three offered knives, with indexes matching the skin1..skin3 buttons.
	/// They also serve as keys into unLockSkinList.
	/// </summary>
	List<string> skinsList = new List<string>();

	private void Awake()
	{
		// The lookup runs first because the listeners use the buttons it finds.
		InitUIOnAwake();
		InitListenerOnAwake();
	}

	/// <summary>
	/// FindChild returns null for a name with no match, so every name here must match an active
	/// child, or GetComponent throws.
	/// </summary>
	private void InitUIOnAwake()
	{
		buttonHome = FindChild("BtnHome").GetComponent<Button>();
		buttonMoveAds = FindChild("ButtonMoveAds").GetComponent<Button>();
		buttonClickAds = FindChild("ButtonClickAds").GetComponent<Button>();
		buttonPay2 = FindChild("ButtonPay2").GetComponent<Button>();
		buttonPay6 = FindChild("ButtonPay6").GetComponent<Button>();
		buttonPay10 = FindChild("ButtonPay10").GetComponent<Button>();
		buttonPay18 = FindChild("ButtonPay18").GetComponent<Button>();
		buttonPay30 = FindChild("ButtonPay30").GetComponent<Button>();
		buttonPay50 = FindChild("ButtonPay50").GetComponent<Button>();
		skinGo = FindChild("CoinScrollView (2)");
        btnPaySkin1 = FindChild("skin1").GetComponent<Button>();
		btnPaySkin2 = FindChild("skin2").GetComponent<Button>();
		btnPaySkin3 = FindChild("skin3").GetComponent<Button>();
		ads = FindChild("CoinScrollView");
		mask = FindChild("HasMoveAds");
		textCoins = FindChild("TextCoin").GetComponent<Text>();
		targetTrans = textCoins.transform;

		if (AdsManager.Instance.isHaveNative)
		{
			SELVADORAds.SetNative(true);
		}
	}

	/// <summary>
	/// isUpdateSkin stays 0 until the first draw, so the random pick happens once. Later openings
	/// reload the saved pick.
	/// </summary>
	private void HaveSkin() {        
		GameMgr.Instance.isUpdateSkin = PlayerPrefs.GetInt("isUpdateSkin");
		if (GameMgr.Instance.isUpdateSkin == 0)
		{
			GetSkins();
			PlayerPrefs.SetInt("isUpdateSkin", 1);
		}
		else
		{
			LoadSkin();
		}
	}

	private void InitListenerOnAwake()
	{
		buttonHome.onClick.AddListener(delegate
		{
			gameObject.SetActive(false);
		});
		// Once removal succeeds, PayForAds is saved as 1, the banner closes and the ad section is
		// hidden.
		buttonMoveAds.onClick.AddListener(delegate
		{
			AdsManager.Instance.PayLevel_12(delegate
			{
				PlayerPrefs.SetInt("PayForAds", 1);
				SELVADORAds.SetPayAds(true);
				buttonMoveAds.enabled = false;
				AdsManager.Instance.CloseBanner();
				ads.SetActive(false);
			}, null);
		});
		buttonClickAds.onClick.AddListener(delegate
		{
			orginTrans = buttonClickAds.transform;
			LoadAds();
		});
		// Each pack passes its own amount to AdsTimeAdd in the success callback. For example,
		// ButtonPay6 credits 5200 coins.
		buttonPay2.onClick.AddListener(delegate
		{
			orginTrans = buttonPay2.transform;
			SELVADORAds.PayLevel_1(delegate
			{
				AdsTimeAdd(1600);
			}, null);
		});
		buttonPay6.onClick.AddListener(delegate
		{
			orginTrans = buttonPay6.transform;
			SELVADORAds.PayLevel_2(delegate
			{
				AdsTimeAdd(5200);
			}, null);
		});
		buttonPay10.onClick.AddListener(delegate
		{
			orginTrans = buttonPay10.transform;
			SELVADORAds.PayLevel_3(delegate
			{
				AdsTimeAdd(9200);
			}, null);
		});
		buttonPay18.onClick.AddListener(delegate
		{
			orginTrans = buttonPay18.transform;
			SELVADORAds.PayLevel_4(delegate
			{
				AdsTimeAdd(17000);
			}, null);
		});
		buttonPay30.onClick.AddListener(delegate
		{
			orginTrans = buttonPay30.transform;
			SELVADORAds.PayLevel_5(delegate
			{
				AdsTimeAdd(30000);
			}, null);
		});
		buttonPay50.onClick.AddListener(delegate
		{
			orginTrans = buttonPay50.transform;
			SELVADORAds.PayLevel_6(delegate
			{
				AdsTimeAdd(53000);
			}, null);
		});

		btnPaySkin1.onClick.AddListener(delegate
		{
			// The knife's unlock key is saved as HasBuySkin before payment starts. skinsList must
			// already hold three entries from HaveSkin.
			PlayerPrefs.SetString("HasBuySkin", GameMgr.Instance.unLockSkinList[skinsList[0]]);
			SELVADORAds.PayLevel_7(delegate
			{
				UnLockSkin(btnPaySkin1.transform, 0);
			}, null);
		});
		btnPaySkin2.onClick.AddListener(delegate
		{
			PlayerPrefs.SetString("HasBuySkin", GameMgr.Instance.unLockSkinList[skinsList[1]]);
			SELVADORAds.PayLevel_8(delegate
			{
				UnLockSkin(btnPaySkin2.transform, 1);
			}, null);
		});
		btnPaySkin3.onClick.AddListener(delegate
		{
			PlayerPrefs.SetString("HasBuySkin", GameMgr.Instance.unLockSkinList[skinsList[2]]);
			SELVADORAds.PayLevel_9(delegate
			{
				UnLockSkin(btnPaySkin3.transform, 2);
			}, null);
		});

		// These checks run in order and later ones win. For example, IsPass false with
		// IsHaveNative true hides the skin and ad sections but shows the video button again.
		if (SELVADORAds.IsPass)
		{
			HaveSkin();
		}

		if (!SELVADORAds.IsPass)
		{
			buttonClickAds.gameObject.SetActive(false);
			skinGo.SetActive(false);
			ads.SetActive(false);
		}
		if (!SELVADORAds.IsHaveAds)
		{
			buttonClickAds.gameObject.SetActive(false);
			ads.SetActive(false);
		}
		if (SELVADORAds.IsPayForAds)
		{
			ads.SetActive(false);
		}
		if (SELVADORAds.IsPass)
		{
			skinGo.SetActive(true);
		}
		if (SELVADORAds.IsHaveNative)
		{
			buttonClickAds.gameObject.SetActive(true);
		}

		textCoins.text = $"{CoinEntity.Instance.coin}";
		EventDispatcher.AddListener(EMessageType.RefreshShopCoin, RefreshShopCoin);
	}

	/// <summary>
	/// Marks an offer as bought: it swaps the price label for the bought label, disables the button
	/// and sets the knife's unlock key to 1. LoadSkin reads that key to restore this state on later
	/// openings.
	/// </summary>
	private void UnLockSkin(Transform button, int skinIndex)
    {
		button.Find("MoneyText").gameObject.SetActive(false);
		button.Find("HasBuyText").gameObject.SetActive(true);
		button.GetComponent<Button>().enabled = false;
		PlayerPrefs.SetInt(GameMgr.Instance.unLockSkinList[skinsList[skinIndex]], 1);
	}

	/// <summary>
	/// Public entry points that apply the same unlock to slots 0, 1 and 2 for callers outside this
	/// class.
	/// </summary>
	public void UnLock1PayForFail()
    {
		UnLockSkin(btnPaySkin1.transform, 0);
	}

	public void UnLock2PayForFail()
	{
		UnLockSkin(btnPaySkin2.transform, 1);
	}

	public void UnLock3PayForFail()
	{
		UnLockSkin(btnPaySkin3.transform, 2);		
	}

	/// <summary>
	/// Searches depth-first over this object and its active descendants and returns the first name
	/// match. Inactive children are skipped, and null is returned when nothing matches.
	/// </summary>
	private GameObject FindChild(string name)
	{
		foreach (Transform child in GetComponentsInChildren<Transform>())
		{
			if (child.name == name)
			{
				return child.gameObject;
			}
		}
		return null;
	}

	public void AddCoins(int count)
	{
		EventDispatcher.TriggerEvent(EMessageType.TipSetactive);
		EventDispatcher.TriggerEvent<string, string, DelPositive, DelNegative>(EMessageType.ShowTip, "支付成功", "获得" + count + "金币");
		CoinSystem.instance.AddCoin(30);
		EventDispatcher.TriggerEvent(EMessageType.InitCoin);
	}

	/// <summary>
	/// The video plays only if the daily check passes and a video is loaded. The 30-coin reward
	/// arrives in the callback, while isLookAds is set right after the show call.
	/// </summary>
	private void LoadAds()
	{
		if (DateInfo.Instance.CheckLookAdDateTime())
		{
			if (SELVADORAds.IsVideoLoaded())
			{
				SELVADORAds.ShowVideoForForce(delegate
				{
					AdsClickTimeAdd();
				});
				GameMgr.isLookAds = true;
			}
		}
		else
		{
			EventDispatcher.TriggerEvent(EMessageType.TipSetactive);
			EventDispatcher.TriggerEvent<string, string, DelPositive, DelNegative>(EMessageType.ShowTip, "任务已完成", "今日次数用尽");
			EventDispatcher.TriggerEvent(EMessageType.InitCoin);
		}
	}

	/// <summary>
	/// Credits the coins at once. After the fly animation it refreshes the label from the saved
	/// Coin value and shows the tip with the same count.
	/// </summary>
	public void AdsTimeAdd(int count, DelAddCoin callback = null)
	{
		CoinSystem.instance.AddCoin(count, callback);

		CoinsEffect.instance.Play(orginTrans, targetTrans, delegate
		{
			textCoins.text = PlayerPrefs.GetInt("Coin").ToString();
			EventDispatcher.TriggerEvent(EMessageType.TipSetactive);
			EventDispatcher.TriggerEvent<string, string, DelPositive, DelNegative>(EMessageType.ShowTip, "支付成功", "获得" + count + "金币");
			EventDispatcher.TriggerEvent(EMessageType.InitCoin);
		});
	}

	/// <summary>
	/// Gives a fixed 30-coin reward for a watched video. Unlike AdsTimeAdd, it reads the label
	/// value from CoinEntity.
	/// </summary>
	public void AdsClickTimeAdd(DelAddCoin callback = null)
	{
		CoinSystem.instance.AddCoin(30, callback);

		CoinsEffect.instance.Play(orginTrans, targetTrans, delegate
		{
			EventDispatcher.TriggerEvent(EMessageType.TipSetactive);
			EventDispatcher.TriggerEvent<string, string, DelPositive, DelNegative>(EMessageType.ShowTip, "任务完成", "获得30金币");
			EventDispatcher.TriggerEvent(EMessageType.InitCoin);
			textCoins.text = $"{CoinEntity.Instance.coin}";
		});
	}

	/// <summary>
	/// Deducts the coins immediately, with no animation, then raises the tip and refresh events.
	/// </summary>
	public void AdsTimeSub(int count ,DelSubCoin callback = null)
    {
		CoinSystem.instance.SubCoin(count,callback);

		EventDispatcher.TriggerEvent(EMessageType.TipSetactive);
		EventDispatcher.TriggerEvent<string, string, DelPositive, DelNegative>(EMessageType.ShowTip, "--", "---");
		EventDispatcher.TriggerEvent(EMessageType.InitCoin);
		textCoins.text = $"{CoinEntity.Instance.coin}";
	}

	public void PayForAds()
    {
		PlayerPrefs.SetInt("PayForAds", 1);
    }

	/// <summary>
	/// Registers the panel while it is visible. OnDisable removes it and shows the sign-in UI only
	/// when DateInfo's date check passes.
	/// </summary>
	private void OnEnable()
	{
		GameMgr.Instance.WindowLists.Add(gameObject);
	}

	private void OnDisable()
	{
		GameMgr.Instance.WindowLists.Remove(gameObject);
		UIHall.instance.signUI.gameObject.SetActive(DateInfo.Instance.CheckDateTime());
	}

	/// <summary>
	/// 此方法用于第一次擦汗寻皮肤时使用
	/// </summary>
	private void GetSkins()
    {
        // Rebuilds the offer pool from scratch. The stored skin1..skin3 picks are deleted so that
        // the draw below replaces them.
        if (GameMgr.Instance.unLockSkinList != null)
        {
			GameMgr.Instance.unLockSkinList.Clear();
			if (skinsList != null)
			{
				skinsList.Clear();
			}
			if (PlayerPrefs.HasKey("skin1"))
			{
				for (int j = 0; j < 3; j++)
				{
					PlayerPrefs.DeleteKey("skin" + (j + 1));
				}
			}
        }
        // Collects every knife whose KnifeUnlock_i is 0, for i from 1 to 19, mapping sprite name
        // to unlock key. The sprite number is i+1, zero-padded below 10: i = 8 gives "item
        // knife-09" and i = 9 gives "item knife-10".
        for (int i = 1; i < 20; i++) {
			if (PlayerPrefs.GetInt("KnifeUnlock_" + i) == 0)
			{
				if (i < 9)
				{
					GameMgr.Instance.unLockSkinList.Add("item knife-0" + (i + 1), "KnifeUnlock_" + i);
				}
				else
				{
					GameMgr.Instance.unLockSkinList.Add("item knife-" + (i + 1), "KnifeUnlock_" + i);
				}
			}
		}

        List<string> skinLists = new List<string>();
        foreach (KeyValuePair<string,string> skin in GameMgr.Instance.unLockSkinList)
        {
			skinLists.Add(skin.Key);
		}

        for (int k = 0; k < 3; k++)
        {
			// Three different knives: a picked one leaves the draw (LoadSkin keys them by name).
			int randomNum = Random.Range(0, skinLists.Count);
			Transform skinPayImage = FindChild("skin" + (k + 1)).transform;
			Image skinImage = skinPayImage.Find("skinImage").GetComponent<Image>();

			// Random.Range on ints excludes the upper bound, so randomNum is a valid index while
			// the pool is non-empty. Each pick shrinks the pool, so three draws need at least
			// three candidates.
			skinImage.sprite = Resources.Load<Sprite>("Knives/" + skinLists[randomNum]);
			skinsList.Add(skinLists[randomNum]);
			skinLists.RemoveAt(randomNum);
			// skin1..3 store the sprite names and skin_1..3 store the unlock keys. LoadSkin pairs
			// them back into unLockSkinList.
			PlayerPrefs.SetString("skin" + (k + 1), skinsList[k]);
			PlayerPrefs.SetString("skin_" + (k + 1), GameMgr.Instance.unLockSkinList[skinsList[k]]);
		}
	}

	/// <summary>
	/// 加载皮肤使用
	/// </summary>
	private void LoadSkin()
    {
        // Restores the saved draw instead of picking new knives. Without a saved skin1, skinsList
        // stays empty and the offers keep their scene images.
        if (GameMgr.Instance.unLockSkinList != null)
        {
			GameMgr.Instance.unLockSkinList.Clear();
		}
		List<Button> btnSkins = new List<Button>();
		btnSkins.Add(btnPaySkin1);
		btnSkins.Add(btnPaySkin2);
		btnSkins.Add(btnPaySkin3);

		if (PlayerPrefs.HasKey("skin1"))
        {
			for (int i = 0; i < 3; i++)
            {
				Transform skinPayImage = FindChild("skin" + (i + 1)).transform;
				Image skinImage = skinPayImage.Find("skinImage").GetComponent<Image>();
				skinImage.sprite = Resources.Load<Sprite>("Knives/" + PlayerPrefs.GetString("skin" + (i + 1)));
				skinsList.Add(PlayerPrefs.GetString("skin" + (i + 1)));
				GameMgr.Instance.unLockSkinList.Add(PlayerPrefs.GetString("skin" + (i + 1)), PlayerPrefs.GetString("skin_" + (i + 1)));

				// An unlock key of 1, whether set by UnLockSkin or elsewhere, shows this offer as
				// already bought.
				if (PlayerPrefs.GetInt(GameMgr.Instance.unLockSkinList[PlayerPrefs.GetString("skin" + (i + 1))]) == 1)
				{
					btnSkins[i].transform.Find("MoneyText").gameObject.SetActive(false);
					btnSkins[i].transform.Find("HasBuyText").gameObject.SetActive(true);
					btnSkins[i].transform.GetComponent<Button>().enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Handles RefreshShopCoin events by reading the saved Coin value.
	/// </summary>
	public void RefreshShopCoin()
    {
		textCoins.text = PlayerPrefs.GetInt("Coin").ToString();
	}
}
