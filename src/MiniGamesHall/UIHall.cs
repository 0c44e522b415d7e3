/*
 * Runs the mini-games hall screen: Awake restores the saved language, hides the sub-panels, sets
 * the opening-ad flag and wires the quit, first-panel and jump buttons, and Start syncs the
 * language dropdown and wires one button per game. Each game button goes through UnlockGame, which
 * either opens the game or asks the player to pay coins for it. OnItemClick turns a game key into
 * a scene load and sends two analytics events. Shared state lives in static fields (instance,
 * tipUI, IsFirstPanel) and in other classes' statics such as ReliveData and GameMgr.isFirst, so it
 * outlives a reload of this scene.
 */
using System.Collections.Generic;
using FairyGUI;
using MiniGames.PuzzleBall;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using BelteLio.Ads;
using BelteLio.Analytics;

namespace MiniGamesHall
{
    public class UIHall : MonoBehaviour
    {
        /// <summary>
        /// Static, so once the player closes the first panel it stays hidden each time the hall is
        /// loaded again in the same process.
        /// </summary>
        private static bool IsFirstPanel = true;
        private static string platform = "huawei";
        public UnityEngine.Transform signUI;
        public UnityEngine.Transform shopUI;
        public UnityEngine.Transform settingUI;
        /// <summary>
        /// Static and filled in Awake by looking up the child named "TipUI"; SetTipUI and
        /// UnlockGame show it.
        /// </summary>
        public static UnityEngine.Transform tipUI;
        private UnityEngine.Transform FirstPanel;
        public UnityEngine.Transform coinEffect;//金币增加动画
        public Transform imageCoin;
        /// <summary>
        /// Set in Awake; a later hall instance overwrites it.
        /// </summary>
        public static UIHall instance;
        public GameObject TestUI;
        public Button tesuButton;

        //布局
        Dictionary<int, string> _dicIndexLang;
        private Dropdown _dpList;

        void Awake()
        {
            AdsManager.Instance.isLoadScence = false;
            instance = this;
            // With no saved "Language" key the default "中文" is used and written back, so the key
            // exists from here on.
            ReliveData.languageStr = !PlayerPrefs.HasKey("Language") ? "中文" : PlayerPrefs.GetString("Language");
            PlayerPrefs.SetString("Language", ReliveData.languageStr);

            // Only "English" and "中文" change lanuageValue and the I2 language; any other saved
            // string leaves both as they were.
            if (ReliveData.languageStr.Equals("English"))
            {
                ReliveData.lanuageValue = 1;
                I2.Loc.LocalizationManager.CurrentLanguage = "English";
            }
            else if (ReliveData.languageStr.Equals("中文"))
            {
                ReliveData.lanuageValue = 0;
                I2.Loc.LocalizationManager.CurrentLanguage = "中文";
            }

            tipUI = transform.Find("TipUI");
            tipUI.gameObject.SetActive(false);
            shopUI.gameObject.SetActive(false);
            settingUI.gameObject.SetActive(false);

            EventDispatcher.AddListener(GameCore.EMessageType.TipSetactive, SetTipUI);

            var btnQuitGame = this.transform.Find("QuitBtn").GetComponent<Button>();
            btnQuitGame.onClick.AddListener(QuitGame);



            // The first panel's buttons are wired before it is shown or hidden, so they work
            // whenever the panel is visible.
            FirstPanel = transform.Find("FirstPanel");
            FirstPanel.Find("JumpBtn").GetComponent<Button>().onClick.AddListener(() =>
            {
                OnItemClick("jump");
            });

            FirstPanel.Find("MoreBtn").GetComponent<Button>().onClick.AddListener(() =>
            {
                FirstPanel.gameObject.SetActive(false);
                
                IsFirstPanel = false;
            });
            FirstPanel.gameObject.SetActive(IsFirstPanel);

            GameObject show = transform.Find("Image").gameObject;


            //跳一跳内容区按钮
            var btnJumpContents = this.transform.Find("JumpHall/ButtonJump");
            btnJumpContents.GetComponent<Button>().onClick.AddListener(() =>
            {
                // 跳一跳
                OnItemClick("jump");
            });

            _dpList = transform.Find("SettingUI/Content/Dropdown").GetComponent<Dropdown>();
            // Indexes must match the option order in the Dropdown, because Start and
            // OnDropDownListValChanged look entries up by dropdown value.
            _dicIndexLang = new Dictionary<int, string>(3);
            _dicIndexLang.Add(0, "Chinese");
            _dicIndexLang.Add(1, "English");
            _dicIndexLang.Add(2, "Vietnamese");

            // No splash is shown while SELVADORAds.IsPass is false or after the player paid to remove
            // ads (PayForAds == 1). Otherwise it is shown.
            if (!SELVADORAds.IsPass || PlayerPrefs.GetInt("PayForAds") == 1)         //显示开场广告
            {
                AdsManager.Instance.SaveSplash(false);
            }
            else
            {
                AdsManager.Instance.SaveSplash(true);
            }
            // Destroys the object held by AdsManager.Instance.go when there is one; AdsManager
            // keeps the reference.
            if (AdsManager.Instance.go != null)
            {
                Object.Destroy(AdsManager.Instance.go);
            }
        }
        //退出游戏 click
        private void QuitGame()
        {
            AdsManager.Instance.ExitGame();
        }
        private void OnBtnFacebookShareClick()
        {

        }
        //解锁游戏
        private void UnlockGame(EGameId gameId, string gameName)
        {
            if (CoinSystem.instance.IfUnLocked(gameId))
            {
                OnItemClick(gameName);
            }
            else
            {
                // The tip panel is shown here only when lanuageValue is 0; the ShowTip event below
                // is raised for every language.
                if (ReliveData.lanuageValue == 0)
                {
                    tipUI.gameObject.SetActive(true);
                }
                // All texts are built before the branch, because the confirm callback runs later
                // and captures these locals.
                string needCoin = CfgData.CfgReader.ReadCfg("Price", (int)gameId + 1, CoinSystem.dicUnLockedGameCfg);
                string title = LanguageDefine.Get(LanguageKey.Tips);
                string content = string.Format(LanguageDefine.Get(LanguageKey.UnlockGame), needCoin);
                string unlockfailcontent = string.Format(LanguageDefine.Get(LanguageKey.UnlockFailure), needCoin);
                string unlocksuccess = LanguageDefine.Get(LanguageKey.UnlockSuccess);
                string unlockprev = LanguageDefine.Get(LanguageKey.UnlockPrev);
                if (CoinSystem.instance.CheckCoin(gameId))
                {
                    // The negative callback is null, so declining only closes the tip, with
                    // whatever the tip handler does for null.
                    EventDispatcher.TriggerEvent<string, string, DelPositive, DelNegative>(GameCore.EMessageType.ShowTip, title, content,
                        () =>
                        {
                            // 之前游戏是否解锁，即：是否通关之前的游戏
                            if (CoinSystem.dicUnLockedGame[(EGameId)((int)gameId - 1)])
                            {
                                // 解锁游戏
                                CoinSystem.instance.UnLocked(gameId);
                                EventDispatcher.TriggerEvent<EGameId>(GameCore.EMessageType.UnLockedGame, gameId);
                                EventDispatcher.TriggerEvent<string, string, DelPositive>(GameCore.EMessageType.ShowDialog, title,
                                       unlocksuccess, () =>
                                       {
                                           EventDispatcher.TriggerEvent(GameCore.EMessageType.CloseTip);
                                       });
                            }
                            else
                            {
                                // 显示前置通关游戏
                                EventDispatcher.TriggerEvent<string, string, DelPositive>(GameCore.EMessageType.ShowDialog, title,
                                    unlockprev, () =>
                                    {
                                        EventDispatcher.TriggerEvent(GameCore.EMessageType.CloseTip);
                                    });
                            }

                        }
                        , null);
                }
                else
                {
                    // With too few coins the panel is shown for every language and only a failure
                    // dialog with the price is raised.
                    tipUI.gameObject.SetActive(true);
                    EventDispatcher.TriggerEvent<string, string, DelPositive>(GameCore.EMessageType.ShowDialog, title,
                                   unlockfailcontent, null);
                }
            }
        }
        /// <summary>
        /// Runs after Awake and OnEnable, so _dpList and the saved language already exist here.
        /// </summary>
        void Start()
        {
            // Puts game time back to normal speed whatever value a previous scene left.
            Time.timeScale = 1;
            ReliveData.isGameSnakeRelive = false;
            ReliveData.isGame2048Relive = false;

            // Matched by lowercase prefix. Awake sets the I2 language to "中文", which does not
            // start with "chinese", so it falls to the else branch and gets index 0, the same as
            // Chinese.
            string tmpCurLanguage = I2.Loc.LocalizationManager.CurrentLanguage.ToLower();

            if (tmpCurLanguage.StartsWith("chinese"))
            {
                _dpList.value = 0;
            }
            else if (tmpCurLanguage.StartsWith("english"))
            {
                _dpList.value = 1;
            }
            else if (tmpCurLanguage.StartsWith("vietnamese"))
            {
                _dpList.value = 2;
            }
            else
            {
                _dpList.value = 0;
            }
            // Applied once here by hand, because the value above is set before the listener is
            // added and so does not fire OnDropDownListValChanged.
            GameMgr.Instance.ChangeLanguage(_dicIndexLang[_dpList.value]);
            _dpList.onValueChanged.AddListener(OnDropDownListValChanged);

            //第一个分区
            var btnJump = transform.Find("Scroll View/Viewport/Content/AreaOne/ButtonJump").GetComponent<Button>();
            btnJump.onClick.AddListener(() =>
            {
                UnlockGame(EGameId.Jump, "jump");
            });

            var btnKnife = transform.Find("Scroll View/Viewport/Content/AreaOne/ButtonKnife").GetComponent<Button>();
            btnKnife.onClick.AddListener(() =>
            {
                UnlockGame(EGameId.Knife, "knife");
            });
            //第二个分区
            var btnTQWZ = transform.Find("Scroll View/Viewport/Content/AreaTwo/ButtonTQWZ").GetComponent<Button>();
            btnTQWZ.onClick.AddListener(() =>
             {
                 UnlockGame(EGameId.TQWZ, "tqwz");
             });

            // This button also got an OnItemClick("jump") listener in Awake. Both run on click, in
            // the order added, and this one loads the scene without analytics.
            var btnJumpHall = transform.Find("JumpHall/ButtonJump").GetComponent<Button>();
            btnJumpHall.onClick.AddListener(() =>
            {
                SceneMgr.Instance.LoadSceneAsync(E_SceneType.JumpNew);
            });

            var btnWELVELIA = transform.Find("Scroll View/Viewport/Content/AreaTwo/ButtonWELVELIA").GetComponent<Button>();
            btnWELVELIA.onClick.AddListener(() =>
            {
                UnlockGame(EGameId.WELVELIA, "welvelia");
            });

            var btn2048 = transform.Find("Scroll View/Viewport/Content/AreaOne/Button2048").GetComponent<Button>();
            btn2048.onClick.AddListener(() =>
            {
                UnlockGame(EGameId.Game2048, "2048");
            });

            var btnStar = transform.Find("Scroll View/Viewport/Content/AreaOne/ButtonStar").GetComponent<Button>();
            btnStar.onClick.AddListener(() =>
            {
                UnlockGame(EGameId.Star, "star");
            });

            var btnTower = transform.Find("Scroll View/Viewport/Content/AreaTwo/ButtonTower").GetComponent<Button>();
            btnTower.onClick.AddListener(() =>
            {
                UnlockGame(EGameId.Tower, "tower");
            });
            //第一个分区
            var btnSnake = transform.Find("Scroll View/Viewport/Content/AreaOne/ButtonSnake").GetComponent<Button>();
            btnSnake.onClick.AddListener(() =>
            {
                UnlockGame(EGameId.Snake, "snake");
            });


            var btnPuzzleBall = transform.Find("Scroll View/Viewport/Content/AreaOne/ButtonPuzzleBall").GetComponent<Button>();
            btnPuzzleBall.onClick.AddListener(() =>
            {
                UnlockGame(EGameId.PuzzleBall, "puzzleBall");
            });

            var btnKxtyt = transform.Find("Scroll View/Viewport/Content/AreaThree/ButtonKXTYT").GetComponent<Button>();
            btnKxtyt.onClick.AddListener(() =>
            {
                UnlockGame(EGameId.KXTYT, "kxtyt");

            });

            var btnQCZJ = transform.Find("Scroll View/Viewport/Content/AreaThree/ButtonQCZJ").GetComponent<Button>();
            btnQCZJ.onClick.AddListener(() =>
            {
                UnlockGame(EGameId.QCZJ, "qczj");

            });

            var btnQCYX = transform.Find("Scroll View/Viewport/Content/AreaThree/ButtonQCYX").GetComponent<Button>();
            btnQCYX.onClick.AddListener(() =>
            {
                UnlockGame(EGameId.QCYX, "qcyx");

            });

            var btnBLOCK = transform.Find("Scroll View/Viewport/Content/AreaThree/ButtonBLOCK").GetComponent<Button>();
            btnBLOCK.onClick.AddListener(() =>
            {
                UnlockGame(EGameId.BLOCK, "block");

            });

            var btnCANDY = transform.Find("Scroll View/Viewport/Content/AreaThree/ButtonCANDY").GetComponent<Button>();
            btnCANDY.onClick.AddListener(() =>
            {
                UnlockGame(EGameId.CANDY, "candy");

            });

            var btnBICYCLE = transform.Find("Scroll View/Viewport/Content/AreaThree/ButtonBICYCLE").GetComponent<Button>();
            btnBICYCLE.onClick.AddListener(() =>
            {
                UnlockGame(EGameId.BICYCLE, "bicycle");

            });


            //实用功能
            var btnSetting = transform.Find("ButtonSetting").GetComponent<Button>();
            btnSetting.onClick.AddListener(() =>
            {
                settingUI.gameObject.SetActive(true);
            });

            var btnStore = transform.Find("ButtonStore").GetComponent<Button>();
            btnStore.onClick.AddListener(() =>
            {
                shopUI.gameObject.SetActive(true);
            });

            var btnClaim = transform.Find("ButtonClaim").GetComponent<Button>();
            btnClaim.onClick.AddListener(() =>
            {
                signUI.gameObject.SetActive(true);
            });
            // Reset comes before IsPass is read, so the TestUI choice below uses the value after
            // the reset.
            SELVADORAds.Reset();//测试原生广告是否通过,大厅只管一个原生广告

            if (!SELVADORAds.IsPass)
            {
                TestUI.SetActive(true);      //如果审核没通过，显示原生广告
            }
            else
            {
                TestUI.SetActive(false);
            }
            if (AdsManager.Instance.isHaveNative)
                SELVADORAds.SetNative(true);
            // SELVADORAds.OnInit runs once per process. The static flag is cleared right after.
            if (GameMgr.isFirst)
            {
                //第一次进游戏
                SELVADORAds.OnInit();
                GameMgr.isFirst = false;
            }

            // Removes an object tagged "Music" if one exists, so the hall starts without it.
            GameObject go = GameObject.FindGameObjectWithTag("Music");
            if (go != null)
                Destroy(go);
        }
        /// <summary>
        /// Called by the dropdown for user changes; the index picks the language name from
        /// _dicIndexLang.
        /// </summary>
        private void OnDropDownListValChanged(int index)
        {
            GameMgr.Instance.ChangeLanguage(_dicIndexLang[index]);
        }
        //按键相关，进入游戏
        public void OnItemClick(string itemName)
        {
            //自定义变量
            UmengManager.SendScene("selvador_" + UmengManager.plat + "_" + itemName);
            //普通变量
            UmengManager.SendScene("selvador_" + itemName);
            switch (itemName)
            {
                case "star":
                    {
                        // The Star UI is preloaded before its scene load is started.
                        UIMgr.Instance.PreLoadUI_Star();
                        SceneMgr.Instance.LoadSceneAsync(E_SceneType.Star);
                        break;
                    }
                case "jump":
                    {
                        SceneMgr.Instance.LoadSceneAsync(E_SceneType.JumpNew);
                        break;
                    }
                case "2048":
                    {
                        SceneMgr.Instance.LoadSceneAsync(E_SceneType.Game2048);
                        break;
                    }
                case "mine":
                    {
                        SceneMgr.Instance.LoadSceneAsync(E_SceneType.MineMenu);
                        break;
                    }
                case "tqwz":
                    {
                        SceneMgr.Instance.LoadSceneAsync(E_SceneType.BallTQWZ);

                        break;
                    }
                case "welvelia":
                    {
                        SceneMgr.Instance.LoadSceneAsync(E_SceneType.BallWELVELIA);
                        break;
                    }
                case "knife":
                    {
                        SceneMgr.Instance.LoadSceneAsync(E_SceneType.KnifeHome);
                        break;
                    }
                case "tower":
                    {
                        SceneMgr.Instance.LoadSceneAsync(E_SceneType.Tower);
                        break;
                    }
                case "snake":
                    {
                        // Cleared before loading so the snake scene starts with its static flag
                        // reset.
                        MiniGames.Snake2.GameController.HasStartOneGame = false;
                        SceneMgr.Instance.LoadSceneAsync(E_SceneType.Snake);
                        break;
                    }
                case "puzzleBall":
                    {
                        SceneMgr.Instance.LoadSceneAsync(E_SceneType.PuzzleBall_SelectLevel);
                        break;
                    }
                case "perish":
                    {
                        SceneMgr.Instance.LoadSceneAsync(E_SceneType.Perish);
                        break;
                    }
                case "kxtyt":
                    {
                        SceneMgr.Instance.LoadSceneAsync(E_SceneType.KXTYT);
                        break;
                    }
                case "qczj":
                    {
                        SceneMgr.Instance.LoadSceneAsync(E_SceneType.QCZJ);
                        break;
                    }
                case "qcyx":
                    {
                        SceneMgr.Instance.LoadSceneAsync(E_SceneType.QCYX);
                        break;
                    }
                case "block":
                    {
                        SceneMgr.Instance.LoadSceneAsync(E_SceneType.BLOCK);
                        break;
                    }
                case "candy":
                    {
                        // These two cases use Unity's SceneManager directly with the enum name as
                        // scene name, not SceneMgr.
                        SceneManager.LoadSceneAsync(E_SceneType.CANDY.ToString());
                        break;
                    }
                case "bicycle":
                    {
                        SceneManager.LoadSceneAsync(E_SceneType.BICYCLE.ToString());
                        break;
                    }

                // Unknown keys are logged and show the "not open" tip instead of loading anything.
                default:
                    DebugUtil.Info(itemName);
                    UITip.Instance.ShowTip(LanguageDefine.Get(LanguageKey.Unopen));
                    break;
            }
        }


        /// <summary>
        /// Runs after Awake and on every later enable; the sign panel is shown only when
        /// DateInfo.CheckDateTime returns true and is hidden otherwise.
        /// </summary>
        private void OnEnable()
        {
            signUI.gameObject.SetActive(DateInfo.Instance.CheckDateTime());
        }

        /// <summary>
        /// Handler for the TipSetactive event; it also adds the panel to GameMgr.WindowLists so it
        /// is tracked with the other open windows.
        /// </summary>
        private void SetTipUI()
        {
            tipUI.gameObject.SetActive(true);
            GameMgr.Instance.WindowLists.Add(tipUI.gameObject);
        }

        /// <summary>
        /// Removes the listener added in Awake, so the dispatcher does not keep calling SetTipUI on
        /// a destroyed hall after the scene unloads.
        /// </summary>
        private void OnDestroy()
        {
            EventDispatcher.RemoveListener(GameCore.EMessageType.TipSetactive, SetTipUI);
        }
    }
}
