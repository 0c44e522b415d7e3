/*
 * Drives the sign-in panel. It looks up its child controls by path, wires the plain, video and
 * close buttons, and redraws itself both when enabled and when SignSystem raises InitSignUI after
 * a sign-in. A plain sign-in goes straight to SignSystem.Signed; a video sign-in plays a forced
 * video first and calls VideoSigned from its completion callback. When no video is ready, the
 * loading spinner is shown and Update polls for one until ReliveData.loadAdLimitTime runs out,
 * sharing the time field with the click handler and OnEnable, which reset it. A row of toggles
 * marks the days signed in the current week.
 */
using MiniGamesHall;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BelteLio;
using BelteLio.Ads;

public class SignUI : MonoBehaviour
{
    /// <summary>
    /// 正在加载的图片
    /// </summary>
    public Image imageLoading;
    /// <summary>
    /// 正在加载的图片
    /// </summary>
    public Image imageLoadAd;

    //Toggle
    private Toggle[] toggles;
    //签到文本
    private Text textSignBtn;
    private Text textVideoSignBtn;
    //关闭按钮
    private Button buttonClose;
    //签到按钮
    private Button buttonSign;
    //视频签到按钮
    private Button buttonVideoSign;

    /// <summary>
    /// Seconds spent waiting for a video while the spinner is visible; Update adds to it, and the
    /// click handler, OnEnable and a successful load set it back to 0.
    /// </summary>
    private float time;
    private Material buttonVideoMaterial;
    #region 初始化
    /// <summary>
    /// Lookups must run before the listeners are added, because the listeners use the button and
    /// toggle fields.
    /// </summary>
    private void Awake()
    {
        InitUIOnAwake();
        InitListenerOnAwake();
    }
    /// <summary>
    /// 初始化组件
    /// </summary>
    private void InitUIOnAwake()
    {
        // Toggles come back in hierarchy order, and toggle i stands for day i+1; OnEnable and
        // InitSignedUI index up to 6, so the group needs at least seven. This overload skips
        // inactive children.
        toggles = transform.Find("Panel/ToggleGroup").GetComponentsInChildren<Toggle>();
        textSignBtn = transform.Find("Panel/ButtonSign/TextSignBtn").GetComponent<Text>();
        buttonSign = transform.Find("Panel/ButtonSign").GetComponent<Button>();
        buttonVideoSign = transform.Find("Panel/ButtonVideoSign").GetComponent<Button>();
        buttonClose = transform.Find("Panel/ButtonClose").GetComponent<Button>();
        textVideoSignBtn = buttonVideoSign.transform.Find("TextVideoSignBtn").GetComponent<Text>();


        // Native-ad support reported by AdsManager is copied into SELVADORAds before the flags
        // below are read.
        if (AdsManager.Instance.isHaveNative)
        {
            SELVADORAds.SetNative(true);
        }


        // The video button and both loading images are hidden only when ads are not passed or
        // absent and native ads are also unavailable; OnEnable and InitSignedUI repeat this test
        // so the button stays hidden after they turn the images back on.
        if(!SELVADORAds.IsPass || !SELVADORAds.IsHaveAds)
        {
            if (!SELVADORAds.IsHaveNative)
            {
                imageLoading.gameObject.SetActive(false);
                imageLoadAd.gameObject.SetActive(false);
                buttonVideoSign.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 视频加载失败
    /// </summary>
    private void OnLoadAdFailed()
    {

    }

    /// <summary>
    /// 视频播放完成
    /// </summary>
    private void OnLoadAdFinish()
    {
        // Coins fly from the video button to the hall's coin image.
        SignSystem.instance.VideoSigned(buttonVideoSign.transform, UIHall.instance.imageCoin);
    }


    private void OnNormalSign()
    {
        UIHall.tipUI.gameObject.SetActive(true);
    }

    /// <summary>
    /// 监听器
    /// </summary>
    private void InitListenerOnAwake()
    {
        // All days start unticked; OnEnable, which runs after Awake, sets the real state.
        for (int i = 0; i < toggles.Length; i++)
        {
            toggles[i].isOn = false;
        }


        //签到按钮执行的方法
        buttonSign.onClick.AddListener(() =>
        {
            // Checked here as well as inside Signed, so a click while signing is not allowed does
            // nothing.
            if (DateInfo.Instance.CheckDateTime())
            {
                SignSystem.instance.Signed(buttonSign.transform, UIHall.instance.imageCoin);
            }
        });
        buttonVideoSign.onClick.AddListener(() =>
        {
            // With a video ready it plays at once. Otherwise the wait restarts: the timer is
            // zeroed and the spinner is set upright and shown so Update polls again. Once
            // lookAdCount has reached 5 the spinner stays hidden instead, and Update does nothing.
            if (SELVADORAds.IsVideoLoaded())
            {
                 SELVADORAds.ShowVideoForForce(OnLoadAdFinish);
            }
            else
            {
                time = 0;
                buttonVideoSign.image.material = null;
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
        });

        //关闭界面
        buttonClose.onClick.AddListener(() =>
        {
            this.gameObject.SetActive(false);
            // Pairs with the Add at the end of OnEnable.
            GameMgr.Instance.WindowLists.Remove(this.gameObject);
        });

        //监听初始化签到界面
        EventDispatcher.AddListener<int>(GameCore.EMessageType.InitSignUI, InitSignedUI);
    }
    #endregion

    /// <summary>
    /// //可签到时临时更改按钮样式，删除的话会导致每次打开页面都会被赋值为零
    /// </summary>
    private void OnEnable()
    {
        // Whenever signing is allowed, the ad wait starts over from zero with the spinner showing;
        // the branches below repeat part of this.
        if (DateInfo.Instance.CheckDateTime())
        {
            time = 0;
            imageLoadAd.gameObject.SetActive(true);
            imageLoading.gameObject.SetActive(true);
            buttonVideoSign.interactable = true;
            GameMgr.isLookAds = false;
        }
        // Three cases on the stored date: set and claimable, set and already claimed, or never
        // set, and the last case tests CheckDateTime itself.
        if (DateInfo.Instance.dateTime != null && DateInfo.Instance.CheckDateTime())
        {
            //可以签到时更改按钮文本
            textSignBtn.text = LanguageDefine.Get(LanguageKey.CommonSign);
            textVideoSignBtn.text = LanguageDefine.Get(LanguageKey.VideoSign);
            buttonVideoSign.interactable = true;
            buttonSign.interactable = true;
            GameMgr.isLookAds = false;
            imageLoading.gameObject.SetActive(true);
            imageLoadAd.gameObject.SetActive(true);

        }
        //如果签到过了就把时间文本赋值为给的文本
        else if (DateInfo.Instance.dateTime != null && !DateInfo.Instance.CheckDateTime())
        {
            textSignBtn.text = LanguageDefine.Get(LanguageKey.HasSigned);
            textVideoSignBtn.text = LanguageDefine.Get(LanguageKey.HasSigned);
            //不可签到时临时更改按钮样式
            buttonVideoSign.interactable = false;
            imageLoading.gameObject.SetActive(false);
            imageLoadAd.gameObject.SetActive(false);
            buttonSign.interactable = false;
        }
        //如果还没签到过把时间文本赋值为今日可签到
        else if (DateInfo.Instance.dateTime == null)
        {
            if (DateInfo.Instance.CheckDateTime())
            {
                //可以签到时更改按钮文本
                textSignBtn.text = LanguageDefine.Get(LanguageKey.CommonSign);
                buttonVideoSign.GetComponentInChildren<Text>().text = LanguageDefine.Get(LanguageKey.VideoSign);
                buttonVideoSign.interactable = true;
                buttonSign.interactable = true;
                GameMgr.isLookAds = false;
                imageLoading.gameObject.SetActive(true);
                imageLoadAd.gameObject.SetActive(true);
            }
            else
            {
                textSignBtn.text = LanguageDefine.Get(LanguageKey.HasSigned);
                buttonVideoSign.GetComponentInChildren<Text>().text = LanguageDefine.Get(LanguageKey.HasSigned);
                //不可签到时临时更改按钮样式
                buttonVideoSign.interactable = false;
                buttonSign.interactable = false;
                imageLoading.gameObject.SetActive(false);
                imageLoadAd.gameObject.SetActive(false);
                buttonVideoSign.image.material = null;
            }

            // Among the three branches only this one applies the ad-visibility rule; the check
            // further down covers every case.
            if (!SELVADORAds.IsPass || !SELVADORAds.IsHaveAds)
            {
                if (!SELVADORAds.IsHaveNative)
                {
                    imageLoading.gameObject.SetActive(false);
                    imageLoadAd.gameObject.SetActive(false);
                    buttonVideoSign.gameObject.SetActive(false);
                }
            }
        }

        // Worked example: count 10 gives 10 % 7 = 3, so the first three toggles are ticked. Count
        // 14 gives 0: if another sign-in is allowed today, a new week starts and all seven are
        // cleared; otherwise the finished week shows all seven ticked. Count 0 leaves the toggles
        // as they are.
        int signedCount = DateInfo.Instance.signedCount;//连续签到天数
        if (signedCount % 7 > 0 && signedCount != 0)
        {
            for (int i = 0; i < signedCount % 7; i++)
            {
                toggles[i].isOn = true;
            }
        }
        else if (signedCount % 7 == 0 && signedCount != 0)
        {
            if (DateInfo.Instance.CheckDateTime())
            {
                for (int i = 0; i < 7; i++)
                {
                    toggles[i].isOn = false;
                }
            }
            else
            {
                for (int i = 0; i < 7; i++)
                {
                    toggles[i].isOn = true;
                }
            }

        }
        // Runs after the branches above so the hidden state wins over any images they turned on.
        if (!SELVADORAds.IsHaveAds || !SELVADORAds.IsPass)
        {
            if (!SELVADORAds.IsHaveNative)
            {
                imageLoading.gameObject.SetActive(false);
                imageLoadAd.gameObject.SetActive(false);
                buttonVideoSign.gameObject.SetActive(false);
            }
        }
        // Adds the panel to GameMgr's window list each time it is enabled; the close button
        // removes it.
        GameMgr.Instance.WindowLists.Add(this.gameObject);
    }

    /// <summary>
    /// 签过到之后
    /// </summary>
    private void InitSignedUI(int signedCount)
    {
        // Redraws using the count carried by the event; the button state follows CheckDateTime as
        // in OnEnable.
        if (DateInfo.Instance.CheckDateTime())
        {
            textSignBtn.text = LanguageDefine.Get(LanguageKey.CommonSign);
            buttonVideoSign.GetComponentInChildren<Text>().text = LanguageDefine.Get(LanguageKey.VideoSign);
            buttonVideoSign.interactable = true;
            buttonSign.interactable = true;
            imageLoading.gameObject.SetActive(true);
            imageLoadAd.gameObject.SetActive(true);
        }
        //如果签到过了就把时间文本赋值为给的文本
        else
        {
            textSignBtn.text = LanguageDefine.Get(LanguageKey.HasSigned);
            buttonVideoSign.GetComponentInChildren<Text>().text = LanguageDefine.Get(LanguageKey.HasSigned);
            //不可签到时临时更改按钮样式
            buttonVideoSign.interactable = false;
            buttonSign.interactable = false;
            imageLoading.gameObject.SetActive(false);
            imageLoadAd.gameObject.SetActive(false);
            buttonVideoSign.image.material = null;
        }

        //监听是否签到更改toggle的状态
        //记录签到次数小于7打勾
        if (signedCount % 7 > 0 && signedCount != 0)
        {
            for (int i = 0; i < signedCount % 7; i++)
            {
                toggles[i].isOn = true;
            }
        }
        //签到次数等于7全打勾
        else if (signedCount % 7 == 0 && signedCount != 0)
        {
            // Unlike OnEnable, a multiple of 7 here always ticks all seven days, whatever the date
            // check says.
            for (int i = 0; i < 7; i++)
            {
                toggles[i].isOn = true;
            }
        }
        if (!SELVADORAds.IsHaveAds || !SELVADORAds.IsPass)
        {
            if (!SELVADORAds.IsHaveNative)
            {
                imageLoading.gameObject.SetActive(false);
                imageLoadAd.gameObject.SetActive(false);
                buttonVideoSign.gameObject.SetActive(false);
            }
        }
    }

    void Update()
    {
        // Works only while the spinner is visible, so hiding the spinner stops both the timer and
        // the polling.
        if (imageLoading.gameObject.activeInHierarchy)
        {
            time += Time.deltaTime;
            if (time < ReliveData.loadAdLimitTime)
            {
                // A loaded video counts only if signing is still allowed; on success the spinner
                // stops and the video button becomes usable.
                if (SELVADORAds.IsVideoLoaded() && DateInfo.Instance.CheckDateTime())
                {
                    imageLoading.transform.localEulerAngles = new Vector3(0, 0, 0);
                    time = 0;
                    textVideoSignBtn.text = LanguageDefine.Get(LanguageKey.VideoSign);
                    buttonVideoSign.interactable = true;
                    imageLoading.gameObject.SetActive(false);
                    imageLoadAd.gameObject.SetActive(false);
                }
                else
                {
                    //图片旋转
                    imageLoading.transform.Rotate(0f, 0f, -Time.deltaTime * 180);
                }
            }
            else
            {
                //如果当前时间大于限定时间 就将弹窗置为原样 按钮永久置灰
                textVideoSignBtn.text = LanguageDefine.Get(LanguageKey.NoVideo);
                // The timer is not reset here; the click handler or OnEnable zeroes it before the
                // spinner is shown again.
                imageLoading.gameObject.SetActive(false);
                // OnEnable makes it interactable again on a later claimable day.
                buttonVideoSign.interactable = false;

            }
        }
    }


    private void OnDestroy()
    {
        //移除监听事件
        EventDispatcher.RemoveListener<int>(GameCore.EMessageType.InitSignUI, InitSignedUI);
    }
}
