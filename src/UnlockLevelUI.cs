/*
 * Runs the level-unlock panel, which unlocks Prefs.currentLevel either for coins or by watching a
 * video. Both paths save the level under the PuzzleBallLevel preference and then show a success
 * dialog whose confirm loads the main scene. OnEnable refreshes the coin price and button state.
 * While the spinner is visible, Update waits up to loadAdLimitTime for an ad. The video option is
 * hidden when SELVADORAds.IsPass or IsHaveAds is false and IsHaveNative is also false.
 */
using MiniGames.PuzzleBall;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using BelteLio.Ads;
public class UnlockLevelUI : MonoBehaviour
{
    public Text textVideoContent;
    public Text textCoinContent;
    public Text textCoins;

    Button buttonClose;
    public Image imageLoading;
    public Image imageLoadAd;
    Button buttonVideoUnlock;
    Button buttonCoinUnlock;
    Text textContent;
    private float time = 0;


    // Use this for initialization
    private void Awake()
    {
        // The child paths are fixed; a missing child makes GetComponent throw and stops Awake
        // before the listeners are added.
        buttonClose = transform.Find("Panel/ButtonClose").GetComponent<Button>();
        buttonVideoUnlock = transform.Find("ImageVideoBg/ButtonVideoUnlock").GetComponent<Button>();
        buttonCoinUnlock = transform.Find("ImageCoinBg/ButtonCoinUnlock").GetComponent<Button>();
        textContent = transform.Find("Panel/TextContent").GetComponent<Text>();

        buttonVideoUnlock.onClick.AddListener(ButtonVideoUnlock_OnClick);
        buttonCoinUnlock.onClick.AddListener(ButtonCoinUnlock_OnClick);
        buttonClose.onClick.AddListener(ButtonClose_OnClick);
			
		// The same check runs again in OnEnable, so the video option stays hidden on every opening
		// while those flags hold.
		if ((!SELVADORAds.IsPass)||(!SELVADORAds.IsHaveAds))
			{
				if(!SELVADORAds.IsHaveNative)
				{
					this.imageLoading.gameObject.SetActive(false);
					this.imageLoadAd.gameObject.SetActive(false);
					this.buttonVideoUnlock.gameObject.SetActive(false);
				}
			}
    }


    public void SetContent(string content)
    {
        this.textContent.text = content;
    }
    void ButtonVideoUnlock_OnClick()
    {
        //加载广告，解锁回调
        SELVADORAds.ShowVideoForForce(OnLoadAdFinished);
    }
    void ButtonClose_OnClick()
    {
        this.gameObject.SetActive(false);
    }
    void ButtonCoinUnlock_OnClick()
    {
        // This panel is hidden before the tip dialog opens, so only one of the two is shown.
        this.gameObject.SetActive(false);
        SelectLevelControler.instance.tipUI.gameObject.SetActive(true);
        //判断金币数量是否够用
        if (CoinEntity.Instance.coin >= Prefs.currentLevel / 10 * ReliveData.reliveCoin)
        {
            // The price uses integer division: level 25 with reliveCoin 50 costs 25/10*50 = 100.
            // Levels 1 to 9 cost 0, so they pass the check and unlock without a charge.
            CoinEntity.Instance.coin -= Prefs.currentLevel / 10 * ReliveData.reliveCoin;
            PlayerPrefs.SetInt("Coin", CoinEntity.Instance.coin); // the hall reads the balance back from it, as after SubCoin
            //标记当前关卡已经解锁        
            PlayerPrefs.SetInt("PuzzleBallLevel", Prefs.currentLevel);
            //弹出提示框
            EventDispatcher.TriggerEvent(GameCore.EMessageType.ShowDialog, LanguageDefine.Get(LanguageKey.Tips), LanguageDefine.Get(LanguageKey.UnlockSuccess), new DelPositive(delegate
            {
                //执行到这边说明已经解锁
                CUtils.LoadScene(E_SceneType.PuzzleBall_Main, true);//加载场景
            }));
        }
        else
        {
            //金币不足
            EventDispatcher.TriggerEvent<string, string, DelPositive>(GameCore.EMessageType.ShowDialog, LanguageDefine.Get(LanguageKey.Tips), LanguageDefine.Get(LanguageKey.LackCoin), null);
        }

    }
    //激励视频观看完成回调函数
    void OnLoadAdFinished()
    {
        //隐藏UI
        this.gameObject.SetActive(false);

        //标记当前关卡已经解锁        
        PlayerPrefs.SetInt("PuzzleBallLevel", Prefs.currentLevel);

        //弹出提示框
        SelectLevelControler.instance.tipUI.gameObject.SetActive(true);
        // The video path charges no coins; confirming the success dialog loads the PuzzleBall_Main
        // scene.
        EventDispatcher.TriggerEvent(GameCore.EMessageType.ShowDialog, LanguageDefine.Get(LanguageKey.Tips), LanguageDefine.Get(LanguageKey.UnlockSuccess), new DelPositive(delegate
        {
            //执行到这边说明已经解锁
            CUtils.LoadScene(E_SceneType.PuzzleBall_Main, true);//加载场景
        }));
    }

    private void OnDestroy()
    {
    }


    void Update()
    {
        //判断显示页面时执行
        if (imageLoading.gameObject.activeInHierarchy)
        {
            //时间计数
            time += Time.deltaTime;
            //如果超时停止转动
            //不超时
            if (time < ReliveData.loadAdLimitTime)
            {
                // Either a loaded full-screen video or a loaded interstitial counts as ready. The
                // spinner and overlay are then hidden, which also ends these checks.
                if (AdsManager.Instance.IsFullVideoLoaded||AdsManager.Instance.IsInterstitialLoaded)
                {
                    //重置角度
                    imageLoading.transform.localEulerAngles = new Vector3(0, 0, 0);
                    //计时置零
                    time = 0;
                    //加载界面消失
                    imageLoading.gameObject.SetActive(false);
                    //加载界面消失
                    imageLoadAd.gameObject.SetActive(false);
                    //按钮设置为可点击状态
                    this.buttonVideoUnlock.interactable = true;

                }
                else
                {
                    //播放动画
                    imageLoading.transform.Rotate(0, 0, -Time.deltaTime * 180);
                }
                imageLoading.transform.Rotate(0, 0, -Time.deltaTime * 180);
            }
            else
            {
                //修改文字提示
                this.textVideoContent.text = LanguageDefine.Get(LanguageKey.NoVideo);
                //视频不存在
                //计时置零
                time = 0;
                //加载界面消失
                imageLoading.gameObject.SetActive(false);
                //按钮设置为不可以用
                this.buttonVideoUnlock.interactable = false;
            }
        }

    }





    //检查金币数量是否足够
    void CheckCoin()
    {
        //显示金币拥有数
        textCoinContent.text = string.Format(LanguageDefine.Get(LanguageKey.UnlockGame), Prefs.currentLevel / 10 * ReliveData.reliveCoin);
        textCoins.text = string.Format("{0}", CoinEntity.Instance.coin);
        // Uses the same integer-division price as the coin click, e.g. level 37 with reliveCoin 50
        // needs 150 coins, so the button state matches the click's check.
        if (CoinEntity.Instance.coin < Prefs.currentLevel / 10 * ReliveData.reliveCoin)
        {

            this.buttonCoinUnlock.interactable = false;
        }
        else
        {
            this.buttonCoinUnlock.interactable = true;
        }

    }
    private void OnEnable()
    {
        //检查金币
        CheckCoin();
			

			
        // Each opening refreshes the coin state and requests an interstitial through AdmobIntAds
        // before the video-option check.
        AdmobIntAds.instance.ShowInterstitialAd();
        // The video button loses its material once ReliveData.isRelive is set, the same flag the
        // revive buttons use.
        if (ReliveData.isRelive)
        {
            //按钮变灰
            buttonVideoUnlock.image.material = null;
        }

			if((!SELVADORAds.IsPass)||(!SELVADORAds.IsHaveAds))
			{
				if(!SELVADORAds.IsHaveNative)
				{
					this.imageLoading.gameObject.SetActive(false);
					this.imageLoadAd.gameObject.SetActive(false);
					this.buttonVideoUnlock.gameObject.SetActive(false);
				}
			}
    }
}
