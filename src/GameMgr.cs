/*
 * Boots the app from one persistent root object. Awake sets frame rate, sleep and background
 * running, registers FairyGUI packages and fonts, and attaches the app, scene, resource, UI and
 * sound managers plus a separate event object. It then starts DOTween, the random seed and the ads
 * layer. Start runs after Awake, so UIMgr.Instance exists when the common UI is preloaded, and
 * Update drives the shared TimerManager each frame. ChangeLanguage switches I2 and FairyGUI
 * strings together and caches parsed language XML.
 */
using DG.Tweening;
using FairyGUI;
using FairyGUI.Utils;
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SeldeNex;

public class GameMgr : MonoBehaviour
{
    public static bool IsLoginSuccess = false;
    public static bool IsLogining;
    public GameObject GoEventMgr;
    public AudioClip AudioBtnClick;

    public int isUpdateSkin;
    public static bool isLookAds;
    public List<GameObject> WindowLists = new List<GameObject>();
    public Dictionary<string, string> unLockSkinList = new Dictionary<string, string>();
    public static GameMgr Instance { get; private set; }
    public bool IsUseUnityAds = false;
    public bool IsUseGoogleAds = false;
    public bool IsShowBanner = true;
    public bool IsUsePolyAds = false;
    public static bool isFirst = true;
    public float HallShowPopUpTimer;
    public static bool isHaveAds = false;
    /// <summary>
    /// Parsed FairyGUI string sources, keyed by language name. ChangeLanguage fills it lazily, so
    /// each Resources file is parsed once.
    /// </summary>
    Dictionary<string, XML> _dicLanguageRes = new Dictionary<string, XML>(3);
    public bool IsChinese = true;
    void Awake()
    {
        Instance = this;
        isFirst = true;
        //设置应用程序在后台绘制
        Application.runInBackground = true;
        Application.targetFrameRate = 60;
        // vSync is turned off because Unity ignores targetFrameRate while vSyncCount is above
        // zero.
        QualitySettings.vSyncCount = 0;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // The object survives scene loads, so the managers attached in StartGame persist for the
        // whole run.
        DontDestroyOnLoad(gameObject);

        SetFGUI();
        // AddComponent runs Awake on the new components at once, so their Instance properties are
        // set before Start calls UIMgr.Instance.
        StartGame();
        #region Dotween
        DOTween.Init();
        DOTween.SetTweensCapacity(1000, 300);
        #endregion
        #region InitOtherSystem
        UnityEngine.Random.InitState((int)System.DateTime.Now.Ticks);
        // Schedules the first hall pop-up 100 seconds after startup; Time.time counts seconds
        // since launch.
        HallShowPopUpTimer = Time.time + 100f;
        // A non-zero stored PayForAds flag puts the ads layer into paid mode before it is
        // initialised.
        if (PlayerPrefs.HasKey("PayForAds") && PlayerPrefs.GetInt("PayForAds") != 0)
        {
            SELVADORAds.SetPayAds(true);
        }
        SELVADORAds.Init(false, isHaveAds);
        #endregion
    }

    /// <summary>
    /// 初始化广告
    /// </summary>
    void InitAds()
    {
        IsShowBanner = true;
        if (Screen.height * 1f / Screen.width < 1.45f)
        {
            IsShowBanner = false;
        }
        SDKConroller.Instance.InitAd();
    }

    void SetFGUI()
    {
        AddPreLoadPackages();
        UIConfig.defaultFont = "minijz";
        FontManager.RegisterFont(FontManager.GetFont("agencyb"), "Agency FB Bold");
        GRoot.inst.SetContentScaleFactor(DefineGame.DESIGN_WIDTH, DefineGame.DESIGN_HEIGHT, UIContentScaler.ScreenMatchMode.MatchHeight);
        GRoot.inst.soundVolume = SoundMgr.Sound ? 1 : 0;
    }

    private void AddPreLoadPackages()
    {
        UIPackage.AddPackage("Star/UI/Res_Common");
        UIPackage.AddPackage("Star/UI/Res_Component");
    }

    void StartGame()
    {
        gameObject.AddComponent<AppMgr>();
        gameObject.AddComponent<SceneMgr>();
        gameObject.AddComponent<ResMgr>();
        gameObject.AddComponent<UIMgr>();
        gameObject.AddComponent<SoundMgr>();
        Instantiate(GoEventMgr).AddComponent<EventMgr>();
    }

    void Start()
    {
        UIMgr.Instance.PreLoadUI();
    }
    void Update()
    {
        TimerManager.Instance.Update();
    }

    /// <summary>
    /// 改变语言
    /// </summary>
    /// <param name="languageName"></param>
    public void ChangeLanguage(string languageName)
    {
        // For a language name I2 does not know, the method returns without changing anything.
        if (LocalizationManager.HasLanguage(languageName, true))
        {
            XML languageXml = null;
            if (!_dicLanguageRes.TryGetValue(languageName, out languageXml))
            {
                // Loads Resources/Languages/<name>, e.g. Languages/English. A missing file leaves
                // languageXml null and caches nothing, so the next call tries the load again.
                TextAsset locRes = Resources.Load<TextAsset>(string.Format("Languages/{0}", languageName));
                if (locRes != null)
                {
                    languageXml = new XML(locRes.text);
                    _dicLanguageRes.Add(languageName, languageXml);
                }
            }

            // Without an XML the FairyGUI strings stay on their previous source, while I2 still
            // switches.
            if (languageXml != null)
            {
                UIPackage.SetStringsSource(languageXml);
            }
            LocalizationManager.CurrentLanguage = languageName;
            // Only the exact name Chinese selects the minijz font; every other language uses
            // Arial.
            if (languageName == "Chinese")
            {
                IsChinese = true;
                UIConfig.defaultFont = "minijz";
            }
            else
            {
                IsChinese = false;
                UIConfig.defaultFont = "Arial";
            }
        }
    }

    /// <summary>
    /// 每次切换场景时调用此方法:用于切换音效
    /// </summary>
    private void OnLoadScene()
    {
        UIConfig.buttonSound = AudioBtnClick;
    }

    void OnDestroy()
    {
        if (TimerManager.Instance != null)
        {
            TimerManager.Instance.OnApplicationQuit();
        }
    }

    public virtual void OnApplicationPause(bool pause)
    {
        // Prefs are flushed on both pause and resume, so data is written out before the app sits
        // in the background.
        PlayerPrefs.Save();
        if (!pause)
        {
            // On resume a pop-up ad is scheduled 0.5 s later; the delegate is created once and
            // reused through showPopupAd.
            this.Schedule(0.5f, showPopupAd ?? (showPopupAd = () => SDKConroller.Instance.ShowPopupAd()));
        }
    }

    static Timer.Task showPopupAd;

    public void QuitApplication(string arg)
    {
        Application.Quit();
    }

    public void QuitApplication()
    {
        Application.Quit();
    }

    private IEnumerator ShowAdBanner()
    {
        while (true)
        {
            SDKConroller.Instance.ShowBanner();
            yield return new WaitForSeconds(30f);
        }
    }
}
