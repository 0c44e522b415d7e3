/*
 * Settings panel for login status and the daily login reward. Awake looks up its widgets, syncs
 * the daily-login flag with PlayerPrefs and subscribes to UpdateSettingUI, which OnDestroy
 * unsubscribes. Each OnEnable restores a saved login from PlayerPrefs, pays 20 coins when
 * DateInfo.CheckLoginGameDateTime returns true, and redraws the labels. The login button only
 * offers logging out, and the failure handlers show a one-button dialog over the hall tip layer.
 */
using System;
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using MiniGamesJump;
public class SettingUI : MonoBehaviour
{

    private bool isInit
    {
        get
        {
            return true;
        }
    }
    private Button buttonReturn;
    private Button buttonLogin;
    private Transform textCoin;
    private Transform imageCoin;
    private Text textContent;
    


    void Awake()
    {
        InitUIOnAwake();
        InitDataOnAwake();
        InitListenerOnAwake();
    }
    private void InitUIOnAwake()
    {
        // Paths are relative to this panel. textCoin and imageCoin are the reward hint under the
        // login button, and they are hidden whenever a user is logged in.
        textContent = transform.Find("Content/ButtonLogin/TextContent").GetComponent<Text>();
        buttonReturn = transform.Find("Head/ButtonReturn").GetComponent<Button>();
        buttonLogin = transform.Find("Content/ButtonLogin").GetComponent<Button>();
        textCoin = buttonLogin.transform.Find("Content/TextCoin");
        imageCoin = buttonLogin.transform.Find("Content/ImageCoin");
    }
    private void InitDataOnAwake()
    {
        // When CheckLoginGameDateTime returns true, the daily flag goes back to 0 and the current
        // time is saved as LoginGameDate; otherwise the flag saved under Login is reloaded.
        if (DateInfo.Instance.CheckLoginGameDateTime())
        {
            ReliveData.isLoginDaily = 0;
            PlayerPrefs.SetInt("Login", ReliveData.isLoginDaily);
            PlayerPrefs.SetString("LoginGameDate", System.DateTime.Now.ToString());
        }
        else
        {
            ReliveData.isLoginDaily = PlayerPrefs.GetInt("Login");
        }
        // Awake runs before this object's first OnEnable, so isLogin here holds whatever an
        // earlier enable or other code set.
        if (ReliveData.isLogin)
        {
            // GetComponentInChildren returns the first Text in hierarchy order under the button,
            // checking the button itself first.
            buttonLogin.GetComponentInChildren<Text>().text = ReliveData.playerName;
            textCoin.gameObject.SetActive(false);
            imageCoin.gameObject.SetActive(false);
        }
    }
    private void InitListenerOnAwake()
    {
        buttonReturn.onClick.AddListener(ButtonReturn_OnClick);
        buttonLogin.onClick.AddListener(ButtonLogin_OnClick);
        // This must stay paired with the RemoveListener in OnDestroy, or a later UpdateSettingUI
        // event would reach a destroyed panel.
        EventDispatcher.AddListener(GameCore.EMessageType.UpdateSettingUI, UpdateSettingUI);
    }

    void ButtonLogin_OnClick()
    {
        // A click while logged out does nothing here. When logged in, it asks for confirmation,
        // and the confirm callback undoes the login state and restores the reward hint.
        if (ReliveData.isLogin)
        {
            MiniGamesHall.UIHall.tipUI.gameObject.SetActive(true);
            EventDispatcher.TriggerEvent<string, string, DelPositive, DelNegative>(GameCore.EMessageType.ShowTip, LanguageDefine.Get(LanguageKey.Tips), LanguageDefine.Get(LanguageKey.QuitLanding), delegate {
                ReliveData.isLogin = false;
                PlayerPrefs.SetInt("IsLogin", 0); // saved too: OnEnable logs in again from it
                buttonLogin.GetComponentInChildren<Text>().text = LanguageDefine.Get(LanguageKey.LandingToGet);
                buttonLogin.transform.Find("Text").GetComponent<Text>().text = LanguageDefine.Get(LanguageKey.Landing);
                textCoin.gameObject.SetActive(true);
                imageCoin.gameObject.SetActive(true);
                MiniGamesHall.UIHall.tipUI.gameObject.SetActive(false);
            }, null);
        }
    }
    void OnGetFBMyInfoError(string resultStr)
    {
        // The parameters are ignored: only the localized failure message is shown, and confirming
        // hides the tip layer again.
        MiniGamesHall.UIHall.tipUI.gameObject.SetActive(true);
        EventDispatcher.TriggerEvent<string, string, DelPositive>(GameCore.EMessageType.ShowDialog, LanguageDefine.Get(LanguageKey.Tips), LanguageDefine.Get(LanguageKey.GetUserInfoFail), delegate {
            MiniGamesHall.UIHall.tipUI.gameObject.SetActive(false);
        });
    }
    void OnLoginFBFailed(bool isCancel, string errorInfo)
    {
        MiniGamesHall.UIHall.tipUI.gameObject.SetActive(true);
        EventDispatcher.TriggerEvent<string, string, DelPositive>(GameCore.EMessageType.ShowDialog, LanguageDefine.Get(LanguageKey.Tips), LanguageDefine.Get(LanguageKey.LoginFail), delegate {
            MiniGamesHall.UIHall.tipUI.gameObject.SetActive(false);
        });
    }
    void ButtonReturn_OnClick()
    {
        gameObject.SetActive(false);
    }
    void OnEnable()
    {
        // A login is restored only when IsLogin is 1 and PlayerName exists; a missing key counts
        // as logged out.
        int isLogin = !PlayerPrefs.HasKey("IsLogin") ? 0 : PlayerPrefs.GetInt("IsLogin");
        string playerName = !PlayerPrefs.HasKey("PlayerName") ? null : PlayerPrefs.GetString("PlayerName");
        if (isLogin == 1 && playerName != null)
        {
            ReliveData.isLogin = true;
            ReliveData.playerName = playerName;

            // 每日第一次登录游戏，送20钻石
            if (DateInfo.Instance.CheckLoginGameDateTime())
            {
                MiniGamesHall.UIHall.tipUI.gameObject.SetActive(true);
                // The reward is 20 coins, so a balance of 35 becomes 55, and the dialog gets the
                // same 20 for its text.
                CoinEntity.Instance.coin += 20;
                PlayerPrefs.SetInt("Coin", CoinEntity.Instance.coin); // the hall reads the balance back from it, as after AddCoin
                textCoin.gameObject.SetActive(false);
                imageCoin.gameObject.SetActive(false);
                // isLoginDaily becomes 1 only here, after the coins are paid.
                ReliveData.isLoginDaily = 1;
                PlayerPrefs.SetInt("Login", ReliveData.isLoginDaily);
                DateInfo.Instance.loginGameDate = System.DateTime.Now.ToString(); // paid once a day, as SignSystem does with dateTime
                EventDispatcher.TriggerEvent<string, string, DelPositive>(GameCore.EMessageType.ShowDialog, LanguageDefine.Get(LanguageKey.Tips), string.Format(LanguageDefine.Get(LanguageKey.LoginToGetCoin), 20), delegate
                {
                    MiniGamesHall.UIHall.tipUI.gameObject.SetActive(false);
                });
            }
            // This runs on every enable that restores a login, so the same panel object can be
            // added to WindowLists more than once.
            GameMgr.Instance.WindowLists.Add(gameObject);
        }
        // This redraw repeats UpdateSettingUI, so any label change must be made in both places.
        if (ReliveData.isLogin)
        {
            textCoin.gameObject.SetActive(false);
            imageCoin.gameObject.SetActive(false);
            buttonLogin.GetComponentInChildren<Text>().text = ReliveData.playerName;
            buttonLogin.transform.Find("Text").GetComponent<Text>().text = LanguageDefine.Get(LanguageKey.HasLogined);
            textContent.text = string.Format(LanguageDefine.Get(LanguageKey.UserName), ReliveData.playerName);
        }
        else
        {
            textCoin.gameObject.SetActive(true);
            imageCoin.gameObject.SetActive(true);
            buttonLogin.transform.Find("Text").GetComponent<Text>().text = LanguageDefine.Get(LanguageKey.Landing);
            textContent.text = LanguageDefine.Get(LanguageKey.LandingToGet);
        }
    }
    /// <summary>
    /// Called through EventDispatcher, for example after LanuageController changes the language, so
    /// each label is fetched again from LanguageDefine.
    /// </summary>
    void UpdateSettingUI()
    {
        if (ReliveData.isLogin)
        {
            textCoin.gameObject.SetActive(false);
            imageCoin.gameObject.SetActive(false);
            buttonLogin.GetComponentInChildren<Text>().text = ReliveData.playerName;
            buttonLogin.transform.Find("Text").GetComponent<Text>().text = LanguageDefine.Get(LanguageKey.HasLogined);
            textContent.text = string.Format(LanguageDefine.Get(LanguageKey.UserName), ReliveData.playerName);
        }
        else
        {
            textCoin.gameObject.SetActive(true);
            imageCoin.gameObject.SetActive(true);
            buttonLogin.transform.Find("Text").GetComponent<Text>().text = LanguageDefine.Get(LanguageKey.Landing);
            textContent.text = LanguageDefine.Get(LanguageKey.LandingToGet);
        }
    }
    void OnDestroy()
    {
        EventDispatcher.RemoveListener(GameCore.EMessageType.UpdateSettingUI, UpdateSettingUI);
    }
}
