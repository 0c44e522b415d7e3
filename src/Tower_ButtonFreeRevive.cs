/*
 * Controls a revive button that plays a video, offered while ReliveData.isRelive is false, a flag
 * the coin revive also sets. While the loading spinner is visible, Update waits up to
 * loadAdLimitTime seconds for a video. If one loads, it restores the material and enables the
 * button; otherwise it shows the no-video text and disables it. The finish callback sets isRelive
 * and hands control to GameManager to resume.
 */
using MiniGames.Tower;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class Tower_ButtonFreeRevive : MonoBehaviour
{

    public Transform uiPlayAgainPanel;
    public Text counterText;
    private Material buttonVideoMaterial;
    public Image imageLoading;
    public Image imageLoadAd;
    private Button buttonFreeRevive;
    public Text textContent;
    private float time = 0;



    // Use this for initialization
    private void Awake()
    {
        buttonFreeRevive = GetComponent<Button>();
        // The material is kept and cleared so the button looks plain until Update finds a loaded
        // video and puts it back.
        buttonVideoMaterial = buttonFreeRevive.image.material;
        buttonFreeRevive.image.material = null;
        if (ReliveData.isRelive)
        {
            this.buttonFreeRevive.interactable = false;
            this.imageLoadAd.gameObject.SetActive(false);
        }
        else
        {
            this.buttonFreeRevive.interactable = true;
            this.imageLoadAd.gameObject.SetActive(true);
        }

        buttonFreeRevive.onClick.AddListener(ButtonFreeRevive_OnClick);
    }
    void ButtonFreeRevive_OnClick()
    {
        // The click itself changes no state; everything happens in the callback passed to the ad
        // call.
        SELVADORAds.ShowVideoForForce(OnLoadAdFinished);
    }
    //激励视频观看完成回调函数
    void OnLoadAdFinished()
    {

        //标记
        ReliveData.isRelive = true;

        //进入复活模式
        Revive();
    }

    //复活方法
    void Revive()
    {
        GameManager.Instance.OnReliveButton();
        this.counterText.gameObject.SetActive(true);
        this.uiPlayAgainPanel.gameObject.SetActive(false);
    }


    private void OnEnable()
    {
        if (ReliveData.isRelive)
        {
            //按钮变灰
            buttonFreeRevive.image.material = null;
            buttonFreeRevive.interactable = false; // the one revive is used: the button stays off
            this.imageLoadAd.gameObject.SetActive(false); // no spinner, so Update does not enable it again
        }
    }

    private void OnDestroy()
    {

    }


    /// <summary>
    /// Checks run only while imageLoading is visible in the hierarchy. The spinner turns at 180
    /// degrees per second, scaled by frame time.
    /// </summary>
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
                // With loadAdLimitTime 5, a video found at 3 s enables the button. If none appears
                // by 5 s, the NoVideo text shows, the button is disabled, and the checks stop
                // because imageLoading is turned off.
                if (SELVADORAds.IsVideoLoaded())
                {
                    //恢复按钮材质
                    buttonFreeRevive.image.material = buttonVideoMaterial;
                    //重置角度
                    imageLoading.transform.localEulerAngles = new Vector3(0, 0, 0);
                    //计时置零
                    time = 0;
                    //修改文字
                    textContent.text = LanguageDefine.Get(LanguageKey.GoldRevive);
                    //加载界面消失
                    imageLoadAd.gameObject.SetActive(false);
                    //按钮设置为可点击状态
                    this.buttonFreeRevive.interactable = true;
                }
                else
                {
                    //播放动画
                    imageLoading.transform.Rotate(0, 0, -Time.deltaTime * 180);
                }
            }
            else
            {
                //修改文字提示
                textContent.text = LanguageDefine.Get(LanguageKey.NoVideo);
                //视频不存在
                //计时置零
                time = 0;
                //加载界面消失
                imageLoading.gameObject.SetActive(false);
                //按钮设置为不可以用
                this.buttonFreeRevive.interactable = false;
            }
        }
    }
}
