/*
 * Lets the snake game's replay panel continue a run after a forced video, gated by
 * ReliveData.isGameSnakeRelive: once that flag is set, the button is disabled on wake and on every
 * enable. When the video completes, the current score is copied into ReliveData before
 * ContinueGame runs and the panel is hidden. Update spins the loading image while neither a
 * full-screen video nor an interstitial is loaded, and gives up after ReliveData.loadAdLimitTime.
 */
using MiniGames.Snake2;
using UnityEngine;
using UnityEngine.UI;
using BelteLio;
using BelteLio.Ads;

public class Snake_ButtonFreeRevive : MonoBehaviour
{
    /// <summary>
    /// 提示文本
    /// </summary>
    public Text textContent;
    /// <summary>
    /// 变灰材质
    /// </summary>
    private Material buttonVideoMaterial;
    /// <summary>
    /// 正在加载的图片
    /// </summary>
    public Image imageLoading;
    /// <summary>
    /// 正在加载的图片
    /// </summary>
    public Image imageLoadAd;
    /// <summary>
    /// 玩法复活面板
    /// </summary>
    public GameObject uiPlayAgainPanel;
    /// <summary>
    /// 免费按钮
    /// </summary>
    private Button buttonFreeRevive;
    /// <summary>
    /// 计时器
    /// </summary>
    private float time;

    #region 方法

    //初始化
    private void Awake()
    {
        buttonFreeRevive = GetComponent<Button>();
        // The button's own material is set aside and removed; Update puts it back once an ad is
        // loaded.
        buttonVideoMaterial = buttonFreeRevive.image.material;
        buttonFreeRevive.image.material = null;
        //添加事件
        buttonFreeRevive.onClick.AddListener(ButtonRevive_OnClick);

        if (ReliveData.isGameSnakeRelive)
        {
            buttonFreeRevive.interactable = false;
            imageLoadAd.gameObject.SetActive(false);
        }
        else
        {
            buttonFreeRevive.interactable = true;
            imageLoadAd.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 复活按钮被点击
    /// </summary>
    private void ButtonRevive_OnClick()
    {
         SELVADORAds.ShowVideoForForce(OnLoadAdFinished);
    }


    /// <summary>
    /// 播放视频完成
    /// </summary>
    private void OnLoadAdFinished()
    {
        ReliveData.isGameSnakeRelive = true;
        // The flag is set here and again inside Relive.
        Relive();
    }

    /// <summary>
    /// 复活操作
    /// </summary>
    private void Relive()
    {
        ReliveData.isGameSnakeRelive = true;
        // The score is saved before ContinueGame runs.
        ReliveData.gameSnakeScore = ScoreManager.Instance.Score;
        GameController.Instance.ContinueGame();
        uiPlayAgainPanel.SetActive(false);
    }

    private void OnEnable()
    {
        if (ReliveData.isGameSnakeRelive)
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

    private void OnDestroy()
    {
      
    }
    #endregion

    #region 特效方法

    // Update is called once per frame
    void Update()
    {
        //正在加载时
        if (imageLoading.gameObject.activeInHierarchy)
        {
            time += Time.deltaTime;
            if (time < ReliveData.loadAdLimitTime)
            {
                // Polls AdsManager for either a full-screen video or an interstitial.
                if (BelteLio.Ads.AdsManager.Instance.IsFullVideoLoaded || BelteLio.Ads.AdsManager.Instance.IsInterstitialLoaded)
                {
                    buttonFreeRevive.image.material = buttonVideoMaterial;
                    imageLoading.transform.localEulerAngles = new Vector3(0, 0, 0);
                    textContent.text = LanguageDefine.Get(LanguageKey.GoldRevive);
                    time = 0;
                    imageLoadAd.gameObject.SetActive(false);
                    buttonFreeRevive.interactable = true;
                }
                else
                {
                    //图片旋转
                    imageLoading.transform.Rotate(0f, 0f, -Time.deltaTime * 180);
                }
            }
            else
            {
                textContent.text = LanguageDefine.Get(LanguageKey.NoVideo);
                // The timer is zeroed on timeout, and hiding the spinner stops further polling.
                time = 0;
                imageLoading.gameObject.SetActive(false);
                buttonFreeRevive.interactable = false;
            }
        }
    }
    #endregion
}
