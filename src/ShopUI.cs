/*
 * Runs a shop panel where the player earns coins by watching an ad or through a share callback,
 * each capped at five per day. Awake finds the child widgets, restores today's ad and share counts
 * through DateInfo, and subscribes to dispatcher events that redraw the coin and count labels.
 * OnEnable broadcasts those events and arms a loading spinner. Update then polls AdsManager until
 * an ad is ready or ReliveData.loadAdLimitTime runs out. Reward callbacks add coins, persist the
 * counts to PlayerPrefs and rebroadcast them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using MiniGamesHall;
using GameCore;
using BelteLio.Ads;

public class ShopUI : MonoBehaviour
{

    #region Fileds
    private UnityEngine.UI.Image addCoin_imageCoin;
    private Text textLookAdCount;
    private Text textShareCount;
    /// <summary>
    /// Taken from the add-coin button in Awake. Update puts it back when an ad is ready, while the
    /// other paths set the material to null.
    /// </summary>
    private Material buttonVideoMaterial;
    public Image imageLoading;
    public Image imageLoadAd;
    private Button buttonAddCoin;
    private Button buttonReturn;
    private Button buttonShare;
    private Text textCoin;
    private int isShare;
    /// <summary>
    /// Seconds the spinner has waited for an ad. It is reset to 0 whenever the wait ends or
    /// restarts.
    /// </summary>
    private float time;
    /// <summary>
    /// The Content child, which InitListenerOnAwake hides when no ads are available.
    /// </summary>
    GameObject Ads;


    private bool isInit
    {
        get { return false; }
    }
    #endregion

    #region Behaviour Functions
    /// <summary>
    /// Order matters: InitListenerOnAwake uses the buttons and the Ads object found by
    /// InitUIOnAwake.
    /// </summary>
    private void Awake()
    {
        InitUIOnAwake();
        InitDataOnWake();
        InitListenerOnAwake();
    }
    private void InitUIOnAwake()
    {
        buttonReturn = transform.Find("Head/ButtonReturn").GetComponent<Button>();
        buttonAddCoin = transform.Find("Content/ButtonAddCoin").GetComponent<Button>();

        textCoin = transform.Find("Head/ImageCoin/TextCoin").GetComponent<Text>();

        buttonShare = transform.Find("Content/ButtonShare").GetComponent<Button>();
        textLookAdCount = buttonAddCoin.transform.Find("TextLookAdCount").GetComponent<Text>();
        textShareCount = buttonShare.transform.Find("TextShareCount").GetComponent<Text>();
        addCoin_imageCoin = buttonAddCoin.transform.Find("ImageCoin").GetComponent<UnityEngine.UI.Image>();
        buttonVideoMaterial = buttonAddCoin.image.material;
        Ads = transform.Find("Content").gameObject;
    }
    private void InitDataOnWake()
    {
        // The null test makes this block run once per process, because CheckLookAdDateTime fills
        // lookAdDate and later shop instances skip it. On a new day the count resets to 0;
        // otherwise the stored count is restored. In both cases today's date is saved.
        if(DateInfo.Instance.lookAdDate == null)
        {
            //判断日期是否是新的一天
            if (DateInfo.Instance.CheckLookAdDateTime())//是新的的一天
            {
                ReliveData.lookAdCount = 0;
                PlayerPrefs.SetInt("LookAdCount", ReliveData.lookAdCount);
                PlayerPrefs.SetString("LookAdDate", DateTime.Now.ToString());
            }
            else//不是新的一天
            {
                ReliveData.lookAdCount = PlayerPrefs.GetInt("LookAdCount");
                PlayerPrefs.SetString("LookAdDate", DateTime.Now.ToString());
            }
        }
        // Same daily reset for the share count, using the ShareGameDate and ShareCount keys.
        if(DateInfo.Instance.shareGameDate == null)
        {
            //判断日期是否是新的一天
            if (DateInfo.Instance.CheckShareGameDateTime())//是新的的一天
            {
                ReliveData.shareCount = 0;
                PlayerPrefs.SetInt("ShareCount", ReliveData.shareCount);
                PlayerPrefs.SetString("ShareGameDate", DateTime.Now.ToString());
            }
            else//不是新的一天
            {
                ReliveData.shareCount = PlayerPrefs.GetInt("ShareCount");
                PlayerPrefs.SetString("ShareGameDate", DateTime.Now.ToString());
            }
        }
    }
    private void InitListenerOnAwake()
    {
        buttonReturn.onClick.AddListener(ButtonReturn_OnClick);
        buttonAddCoin.onClick.AddListener(ButtonAddCoin_OnClick);
        EventDispatcher.AddListener<int>(EMessageType.InitShopCoin, InitShopCoin);
        EventDispatcher.AddListener<int>(EMessageType.InitLookAdCount, InitLookAdCount);
        EventDispatcher.AddListener<int>(EMessageType.InitShareCount, InitShareCount);
        // Content is hidden only when there are no native ads and either the pass flag or the
        // have-ads flag is false.
        if (!SELVADORAds.IsPass || !SELVADORAds.IsHaveAds)
        {
            if (!SELVADORAds.IsHaveNative)
            {
                Ads.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Shows the tip overlay with a localized failure dialog. The dialog's confirm callback hides
    /// the overlay again.
    /// </summary>
    private void OnGetFBMyInfoError(string resultStr)
    {
        UIHall.tipUI.gameObject.SetActive(true);
        EventDispatcher.TriggerEvent<string, string, DelPositive>(EMessageType.ShowDialog, LanguageDefine.Get(LanguageKey.Tips), LanguageDefine.Get(LanguageKey.GetUserInfoFail), () =>
        {
            UIHall.tipUI.gameObject.SetActive(false);
        });
    }
    private void OnLoginFBFailed(bool isCancel, string errorInfo)
    {
        UIHall.tipUI.gameObject.SetActive(true);
        EventDispatcher.TriggerEvent<string, string, DelPositive>(EMessageType.ShowDialog, LanguageDefine.Get(LanguageKey.Tips), LanguageDefine.Get(LanguageKey.LoginFail), () =>
        {
            UIHall.tipUI.gameObject.SetActive(false);
        });
    }
    /// <summary>
    /// Share reward of 10 coins. The incremented count is saved so the daily cap survives restarts.
    /// The coin labels refresh after the coin effect finishes, but the share label refreshes at
    /// once.
    /// </summary>
    private void OnFBShareLinkSuccess(string postId)
    {
        CoinSystem.instance.AddCoin(10, null);
        ReliveData.shareCount++;
        PlayerPrefs.SetInt("ShareCount",ReliveData.shareCount);

        UIHall.instance.coinEffect.gameObject.SetActive(true);
        CoinsEffect.instance.Play(buttonShare.transform, UIHall.instance.imageCoin, () => {
            EventDispatcher.TriggerEvent<int>(EMessageType.InitShopCoin, CoinEntity.Instance.coin);
            EventDispatcher.TriggerEvent(EMessageType.InitCoin);
        });
        EventDispatcher.TriggerEvent<int>(EMessageType.InitShareCount, ReliveData.shareCount);
    }
    private void OnFBShareLinkFailed(bool isCancel, string errorInfo)
    {
        UIHall.tipUI.gameObject.SetActive(true);
        EventDispatcher.TriggerEvent<string, string, DelPositive>(EMessageType.ShowDialog, LanguageDefine.Get(LanguageKey.Tips), LanguageDefine.Get(LanguageKey.ShareFail), () =>
        {
            UIHall.tipUI.gameObject.SetActive(false);
        });
    }
    private void InitShopCoin(int coin)
    {
        textCoin.text = coin + "";
    }
    private void InitLookAdCount(int count)
    {
        textLookAdCount.text = string.Format(LanguageDefine.Get(LanguageKey.TodayGetCount), count);
        // Five views is the daily cap. At 5 or more the button stops taking clicks, and the
        // spinner and video material are removed.
        if (count >= 5)
        {
            buttonAddCoin.interactable = false;
            imageLoading.gameObject.SetActive(false);
            buttonAddCoin.image.material = null;
        }
        else
        {
            buttonAddCoin.interactable = true;
        }
    }
    private void InitShareCount(int count)
    {
        textShareCount.text = string.Format(LanguageDefine.Get(LanguageKey.TodayGetCount), count);
        if (count >= 5)
        {
            buttonShare.interactable = false;
        }
        else
        {
            buttonShare.interactable = true;
        }
    }
    private void ButtonReturn_OnClick()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Prefers a loaded rewarded video and falls back to an interstitial. If neither is loaded, the
    /// click does nothing; both ad paths reward through OnLoadAdFinished.
    /// </summary>
    private void ButtonAddCoin_OnClick()
    {
        //增加激励视频广告
        if (AdsManager.Instance.IsVideoLoaded)
            AdsManager.Instance.ShowVideo(OnLoadAdFinished);
        else if(AdsManager.Instance.IsInterstitialLoaded)
            AdsManager.Instance.ShowInterstitial(OnLoadAdFinished);
    }
    private void OnLoadAdFinished()
    {
        // Ad reward of 20 coins, with the count incremented and saved. Example: when the count
        // goes from 4 to 5, InitLookAdCount disables the button and the spinner stays hidden. When
        // it goes from 3 to 4, the spinner is re-armed to wait for the next ad.
        CoinSystem.instance.AddCoin(20, null);
        ReliveData.lookAdCount++;
        PlayerPrefs.SetInt("LookAdCount", ReliveData.lookAdCount);
        UIHall.instance.coinEffect.gameObject.SetActive(true);
        CoinsEffect.instance.Play(buttonAddCoin.transform, UIHall.instance.imageCoin, () => {
            EventDispatcher.TriggerEvent<int>(EMessageType.InitShopCoin, CoinEntity.Instance.coin);
            EventDispatcher.TriggerEvent(EMessageType.InitCoin);
        });
        EventDispatcher.TriggerEvent<int>(EMessageType.InitLookAdCount, ReliveData.lookAdCount);
        buttonAddCoin.GetComponentInChildren<Text>().text = string.Format(LanguageDefine.Get(LanguageKey.LookAdsGet), 20);
        time = 0;
        buttonAddCoin.image.material = null;
        imageLoading.transform.localEulerAngles = new Vector3(0, 0, 0);
        if (ReliveData.lookAdCount >= 5)
        {
            imageLoading.gameObject.SetActive(false);
        }
        else
        {
            imageLoadAd.gameObject.SetActive(true);
            imageLoading.gameObject.SetActive(true);
        }

    }
    private void OnEnable()
    {
        // Uses the dispatcher so that this panel's handlers and any other listeners redraw the
        // coin and count labels.
        EventDispatcher.TriggerEvent<int>(EMessageType.InitShopCoin, CoinEntity.Instance.coin);
        EventDispatcher.TriggerEvent(EMessageType.InitCoin);
        EventDispatcher.TriggerEvent<int>(EMessageType.InitLookAdCount,ReliveData.lookAdCount);
        EventDispatcher.TriggerEvent<int>(EMessageType.InitShareCount, ReliveData.shareCount);
        addCoin_imageCoin.gameObject.SetActive(true);
        buttonAddCoin.GetComponentInChildren<Text>().text = string.Format(LanguageDefine.Get(LanguageKey.LookAdsGet), 20);
        buttonAddCoin.image.material = null;
        imageLoadAd.gameObject.SetActive(true);
        time = 0;
        // At the cap the spinner stays off, so Update stays idle, and the button component is
        // disabled. Below the cap the spinner starts the ad wait.
        if (ReliveData.lookAdCount >= 5)
        {
            imageLoading.gameObject.SetActive(false);
            this.buttonAddCoin.enabled = false;

        }
        else
        {
            imageLoading.gameObject.SetActive(true);
            this.buttonAddCoin.enabled = true;
        }

    }
    private void OnDisable()
    {
        // Rebroadcasts the current counts so other listeners have them after the panel closes.
        EventDispatcher.TriggerEvent<int>(EMessageType.InitLookAdCount, ReliveData.lookAdCount);
        EventDispatcher.TriggerEvent<int>(EMessageType.InitShareCount, ReliveData.shareCount);
    }

    private void Update()
    {
        // An active spinner marks the waiting state; in every other state Update does nothing.
        if (imageLoading.gameObject.activeInHierarchy)
        {
            time += Time.deltaTime;
            // Example: with a loadAdLimitTime of 10 and no ad ready, the spinner turns at 180
            // degrees per second for about 10 seconds before the timeout branch runs.
            if (time < ReliveData.loadAdLimitTime)
            {
                if (AdsManager.Instance.IsFullVideoLoaded || AdsManager.Instance.IsInterstitialLoaded)
                {
                    if (ReliveData.lookAdCount < 5)
                    {
                        buttonAddCoin.image.material = buttonVideoMaterial;
                    }
                    imageLoading.transform.localEulerAngles = new Vector3(0, 0, 0);
                    time = 0;
                    imageLoading.gameObject.SetActive(false);
                    imageLoadAd.gameObject.SetActive(false);
                    buttonAddCoin.enabled = true;
                }
                else
                    imageLoading.transform.Rotate(0, 0, -Time.deltaTime * 180);
            }
            else
            {
                // On timeout the no-video text is shown, the button is disabled, and the coin icon
                // and spinner are hidden. OnEnable restores all of these when the panel opens
                // again.
                buttonAddCoin.GetComponentInChildren<Text>().text = LanguageDefine.Get(LanguageKey.NoVideo);
                imageLoading.transform.localEulerAngles = new Vector3(0, 0, 0);
                time = 0;
                buttonAddCoin.enabled = false;
                addCoin_imageCoin.gameObject.SetActive(false);
                imageLoading.gameObject.SetActive(false);
            }
        }
    }
    private void OnDestroy()
    {
        // Removes the three dispatcher subscriptions made in Awake, using the same method groups,
        // so the dispatcher keeps no handlers of this destroyed object.
        EventDispatcher.RemoveListener<int>(EMessageType.InitShopCoin, InitShopCoin);
        EventDispatcher.RemoveListener<int>(EMessageType.InitLookAdCount, InitLookAdCount);
        EventDispatcher.RemoveListener<int>(EMessageType.InitShareCount, InitShareCount);
    }
    #endregion

}
