/*
 * Connects game code to an ad and payment backend held as a BaseAds, and runs the backend's
 * results inside Unity's Update loop. Each caller action is stored under an integer id in
 * callBackEvents. The lambdas given to the backend only push that id onto commonds and delete the
 * paired action for the other outcome, and Update drains the queue, invoking and removing each
 * stored action. Load methods register error and close handlers that schedule a fresh load through
 * the coroutine-based WaitForSeconds, so ads keep being requested. Update also handles the Escape
 * key by closing windows or switching scenes, and CheckPay turns purchase records into coins or
 * saved flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace BelteLio.Ads
{
    /// <summary>
    /// Awake publishes the instance and keeps it across scene loads, but the backend exists only
    /// after Start has run. Any forwarding method called before that works on a null ads field and
    /// throws.
    /// </summary>
    public class AdsManager : MonoBehaviour
    {
        public Text text2;
        /// <summary>
        /// Also the wait used by ReloadBanner. It is read each time a reload is scheduled, so
        /// changing it affects only later reloads.
        /// </summary>
        public float delayLoadBannerTime = 40;//Banner关闭后的重新展示时间

        /// <summary>
        /// Counter behind CreateID. It starts at 0 and only grows, so ids are not reused while this
        /// object lives.
        /// </summary>
        private int id = 0;

        /// <summary>
        /// These three forward to the backend, so reading them before Start has assigned ads throws
        /// a NullReferenceException.
        /// </summary>
        public bool IsInterstitialLoaded { get { return ads.IsInterstitialLoaded; } }
        public bool IsVideoLoaded { get { return ads.IsVideoLoaded; } }
        public bool IsFullVideoLoaded { get { return ads.IsFullVideoLoaded; } }

        /// <summary>
        /// Assigned once in Start. Every method that forwards to it needs Start to have run first.
        /// </summary>
        private BaseAds ads;


        /*  Key 是回调 ID  value 是回调事件  */
        private Dictionary<int, Action> callBackEvents = new Dictionary<int, Action>();

        /// <summary>
        /// Ids of actions ready to run. Backend lambdas fill it and Update empties it every frame.
        /// An id whose entry was already removed is dequeued and ignored.
        /// </summary>
        public Queue<int> commonds = new Queue<int>();

        private static AdsManager instance;

        public bool isLoadScence;

        public static AdsManager Instance { get => instance; private set => instance = value; }
        public bool isHaveNative;
        /// <summary>
        /// Post-increment: the first call returns 0, the next 1, and so on.
        /// </summary>
        public int CreateID()
        {
            return id++;
        }

        private void Awake()
        {
            // A later instance that wakes replaces this one as Instance; nothing here destroys the
            // older object.
            Instance = this;
            DontDestroyOnLoad(this);
        }

        string hasBuySkin;

        private void Start()
        {
            // The backend is created here, not in Awake, so calls from other objects that run
            // before this Start still find ads null.
            ads = new HuaweiAds();
            ads.CreatePay();

            // CheckPay is registered before GetOrderDetail, so the handler is already in place
            // when the order query starts.
            ads.SetCheckPayOffine(CheckPay);

            ads.GetOrderDetail();
        }
        public GameObject go;
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // When any window is listed, Escape only closes. It hides the last-listed window
                // and then empties the whole list, so windows below it stay active but are no
                // longer tracked.
                if (GameMgr.Instance.WindowLists.Count > 0)
                {
                    var topWindow = GameMgr.Instance.WindowLists[GameMgr.Instance.WindowLists.Count - 1];
                    topWindow.SetActive(false);
                    if (GameMgr.Instance.WindowLists.Contains(topWindow))
                    {
                        GameMgr.Instance.WindowLists.Remove(topWindow);
                    }
                    GameMgr.Instance.WindowLists.Clear();
                }
                else
                {
                    // name is the inherited Object.name, so this also renames the game object to
                    // the active scene's name.
                    name = SceneManager.GetActiveScene().name;
                    if (name.Equals(E_SceneType.PuzzleBall_Main.ToString()))
                    {
                        SceneMgr.Instance.LoadSceneAsync(E_SceneType.PuzzleBall_SelectLevel, true);
                    }
                    else if (name.Equals(E_SceneType.Game.ToString()))
                    {
                        SceneMgr.Instance.LoadSceneAsync(E_SceneType.KXTYT, true);
                    }
                    else if (name.Equals(E_SceneType.Hall.ToString()))
                    {
                        ExitGame();
                    }
                    else
                    {
                        // isLoadScence stops repeated Escape presses from starting more Hall
                        // loads. Nothing in this class sets it back to false.
                        if (!isLoadScence)
                        {
                            GameMgr.Instance.WindowLists.Clear();
                            isLoadScence = true;
                            SceneMgr.Instance.LoadSceneAsync(E_SceneType.Hall, true);
                        }
                    }
                }
            }
            // Drains every queued id in the same frame, so stored actions run inside Update rather
            // than inside the backend's call. Each entry is removed after it runs, so an id fires
            // at most once. The -1 ids made for null actions never match an entry.
            while (commonds.Count > 0)
            {
                // This local id hides the id counter field inside the loop.
                var id = commonds.Dequeue();
                if (callBackEvents.ContainsKey(id))
                {
                    callBackEvents[id]?.Invoke();
                    callBackEvents.Remove(id);
                }
            }
        }

        #region 支付
        /// <summary>
        /// Stores the action and returns its new id, or returns -1 for null without storing
        /// anything. Enqueuing or removing -1 later is harmless: Update skips it and Remove finds
        /// no key.
        /// </summary>
        public int CreateCallBackID(Action callBack)
        {
            if (callBack == null)
                return -1;

            int newId = CreateID();
            callBackEvents.Add(newId, callBack);
            return newId;
        }
        /// <summary>
        /// 支付1.6元购买金币
        /// </summary>
        /// <param name="sucessCallBack"></param>
        /// <param name="failedCallBack"></param>
        private void Pay(Action sucessCallBack, Action failedCallBack)
        {
            // Follows the same flow as every PayLevel method. Both outcomes are registered up
            // front, and whichever the backend reports first queues its own id and deletes the
            // other. If success and then failure both arrive before the next Update, the failure
            // deletes the queued success entry and neither action runs.
            int sucessId = CreateCallBackID(sucessCallBack);
            int failedId = CreateCallBackID(failedCallBack);
            ads.PayLevel_1(() =>
            {
                commonds.Enqueue(sucessId);
                callBackEvents.Remove(failedId);
            }, () =>
            {
                commonds.Enqueue(failedId);
                callBackEvents.Remove(sucessId);
            });
        }

        /// <summary>
        /// 支付1.6元购买金币
        /// </summary>
        /// <param name="sucessCallBack"></param>
        /// <param name="failedCallBack"></param>
        public void PayLevel_1(Action sucessCallBack, Action failedCallBack)
        {
            // Example: on success, sucessCallBack's id is queued and failedCallBack is deleted at
            // once, and the success action runs in the next Update.
            int sucessId = CreateCallBackID(sucessCallBack);
            int failedId = CreateCallBackID(failedCallBack);
            ads.PayLevel_1(() =>
            {
                commonds.Enqueue(sucessId);
                callBackEvents.Remove(failedId);
            }, () =>
            {
                commonds.Enqueue(failedId);
                callBackEvents.Remove(sucessId);
            });
        }
        /// <summary>
        /// 支付5.2元购买金币
        /// </summary>
        /// <param name="sucessCallBack"></param>
        /// <param name="failedCallBack"></param>
        public void PayLevel_2(Action sucessCallBack, Action failedCallBack)
        {
            int sucessId = CreateCallBackID(sucessCallBack);
            int failedId = CreateCallBackID(failedCallBack);
            // Only the backend method differs from PayLevel_1; the callback bookkeeping is
            // identical.
            ads.PayLevel_2(() =>
            {
                commonds.Enqueue(sucessId);
                callBackEvents.Remove(failedId);
            }, () =>
            {
                commonds.Enqueue(failedId);
                callBackEvents.Remove(sucessId);
            });
        }
        /// <summary>
        /// 支付9.2元购买金币
        /// </summary>
        /// <param name="sucessCallBack"></param>
        /// <param name="failedCallBack"></param>
        public void PayLevel_3(Action sucessCallBack, Action failedCallBack)
        {
            int sucessId = CreateCallBackID(sucessCallBack);
            int failedId = CreateCallBackID(failedCallBack);
            ads.PayLevel_3(() =>
            {
                commonds.Enqueue(sucessId);
                callBackEvents.Remove(failedId);
            }, () =>
            {
                commonds.Enqueue(failedId);
                callBackEvents.Remove(sucessId);
            });
        }
        /// <summary>
        /// 支付17元购买金币
        /// </summary>
        /// <param name="sucessCallBack"></param>
        /// <param name="failedCallBack"></param>
        public void PayLevel_4(Action sucessCallBack, Action failedCallBack)
        {
            int sucessId = CreateCallBackID(sucessCallBack);
            int failedId = CreateCallBackID(failedCallBack);
            ads.PayLevel_4(() =>
            {
                commonds.Enqueue(sucessId);
                callBackEvents.Remove(failedId);
            }, () =>
            {
                commonds.Enqueue(failedId);
                callBackEvents.Remove(sucessId);
            });
        }
        /// <summary>
        /// 支付30元购买金币
        /// </summary>
        /// <param name="sucessCallBack"></param>
        /// <param name="failedCallBack"></param>
        public void PayLevel_5(Action sucessCallBack, Action failedCallBack)
        {
            int sucessId = CreateCallBackID(sucessCallBack);
            int failedId = CreateCallBackID(failedCallBack);
            ads.PayLevel_5(() =>
            {
                commonds.Enqueue(sucessId);
                callBackEvents.Remove(failedId);
            }, () =>
            {
                commonds.Enqueue(failedId);
                callBackEvents.Remove(sucessId);
            });
        }
        /// <summary>
        /// 支付53元购买金币
        /// </summary>
        /// <param name="sucessCallBack"></param>
        /// <param name="failedCallBack"></param>
        public void PayLevel_6(Action sucessCallBack, Action failedCallBack)
        {
            int sucessId = CreateCallBackID(sucessCallBack);
            int failedId = CreateCallBackID(failedCallBack);
            ads.PayLevel_6(() =>
            {
                commonds.Enqueue(sucessId);
                callBackEvents.Remove(failedId);
            }, () =>
            {
                commonds.Enqueue(failedId);
                callBackEvents.Remove(sucessId);
            });
        }

        /// <summary>
        /// 购买KXTYT皮肤1
        /// </summary>
        /// <param name="sucessCallBack"></param>
        /// <param name="failedCallBack"></param>
        public void PayLevel_7(Action sucessCallBack, Action failedCallBack)
        {
            int sucessId = CreateCallBackID(sucessCallBack);
            int failedId = CreateCallBackID(failedCallBack);
            ads.PayLevel_7(() =>
            {
                commonds.Enqueue(sucessId);
                callBackEvents.Remove(failedId);
            }, () =>
            {
                commonds.Enqueue(failedId);
                callBackEvents.Remove(sucessId);
            });
        }
        /// <summary>
        ///  购买KXTYT皮肤2
        /// </summary>
        /// <param name="sucessCallBack"></param>
        /// <param name="failedCallBack"></param>
        public void PayLevel_8(Action sucessCallBack, Action failedCallBack)
        {
            int sucessId = CreateCallBackID(sucessCallBack);
            int failedId = CreateCallBackID(failedCallBack);
            ads.PayLevel_8(() =>
            {
                commonds.Enqueue(sucessId);
                callBackEvents.Remove(failedId);
            }, () =>
            {
                commonds.Enqueue(failedId);
                callBackEvents.Remove(sucessId);
            });
        }
        /// <summary>
        ///  购买KXTYT皮肤3
        /// </summary>
        /// <param name="sucessCallBack"></param>
        /// <param name="failedCallBack"></param>
        public void PayLevel_9(Action sucessCallBack, Action failedCallBack)
        {
            int sucessId = CreateCallBackID(sucessCallBack);
            int failedId = CreateCallBackID(failedCallBack);
            ads.PayLevel_9(() =>
            {
                commonds.Enqueue(sucessId);
                callBackEvents.Remove(failedId);
            }, () =>
            {
                commonds.Enqueue(failedId);
                callBackEvents.Remove(sucessId);
            });
        }

        /// <summary>
        ///  去广告
        /// </summary>
        /// <param name="sucessCallBack"></param>
        /// <param name="failedCallBack"></param>
        public void PayLevel_10(Action sucessCallBack, Action failedCallBack)
        {
            int sucessId = CreateCallBackID(sucessCallBack);
            int failedId = CreateCallBackID(failedCallBack);
            // If the backend never reports either outcome, both actions stay in callBackEvents for
            // the life of this object.
            ads.PayLevel_10(() =>
            {
                commonds.Enqueue(sucessId);
                callBackEvents.Remove(failedId);
            }, () =>
            {
                commonds.Enqueue(failedId);
                callBackEvents.Remove(sucessId);
            });
        }

        /// <summary>
        ///  购买大刀皮肤
        /// </summary>
        /// <param name="sucessCallBack"></param>
        /// <param name="failedCallBack"></param>
        public void PayLevel_11(Action sucessCallBack, Action failedCallBack)
        {
            int sucessId = CreateCallBackID(sucessCallBack);
            int failedId = CreateCallBackID(failedCallBack);
            ads.PayLevel_11(() =>
            {
                commonds.Enqueue(sucessId);
                callBackEvents.Remove(failedId);
            }, () =>
            {
                commonds.Enqueue(failedId);
                callBackEvents.Remove(sucessId);
            });
        }
        /// <summary>
        ///  购买大刀皮肤2
        /// </summary>
        /// <param name="sucessCallBack"></param>
        /// <param name="failedCallBack"></param>
        public void PayLevel_12(Action sucessCallBack, Action failedCallBack)
        {
            int sucessId = CreateCallBackID(sucessCallBack);
            int failedId = CreateCallBackID(failedCallBack);
            ads.PayLevel_12(() =>
            {
                commonds.Enqueue(sucessId);
                callBackEvents.Remove(failedId);
            }, () =>
            {
                commonds.Enqueue(failedId);
                callBackEvents.Remove(sucessId);
            });
        }

        #endregion

        #region 横幅
        public void CreateBanner()
        {
            ads.CreateBanner();
        }
        private void ReloadBanner()
        {
            // Schedules LoadBanner after delayLoadBannerTime seconds, the same wait the close
            // handler uses.
            WaitForSeconds(delayLoadBannerTime, LoadBanner);
        }

        /// <summary>
        /// Only queues the id; the matching action runs later in Update.
        /// </summary>
        private void AddCommond(int id)
        {
            commonds.Enqueue(id);
        }

        public void LoadBanner()
        {
            // An error retries after 1 second and a close waits delayLoadBannerTime (40 by
            // default), so a failed banner is requested again quickly while a closed one returns
            // later. Each retry calls LoadBanner again and registers a fresh pair of ids.
            int errorId = CreateCallBackID(() =>
            {
                WaitForSeconds(1, LoadBanner);
            });
            int closeId = CreateCallBackID(() =>
            {
                WaitForSeconds(delayLoadBannerTime, LoadBanner);
            });
            // The first backend callback is treated as the error path and the second as the close
            // path. Each deletes the other's handler, so one load attempt normally schedules one
            // reload.
            ads.LoadBanner(() =>
            {
                AddCommond(errorId);
                callBackEvents.Remove(closeId);
            }, () =>
            {
                AddCommond(closeId);
                callBackEvents.Remove(errorId);
            });
        }
        /// <summary>
        /// 展示横幅
        /// </summary>
        public void ShowBanner()
        {
            ads.ShowBanner();
        }
        /// <summary>
        /// 关闭横幅
        /// </summary>
        public void OnBannerClose()
        {
        }
        /// <summary>
        /// 关闭横幅
        /// </summary>
        public void CloseBanner()
        {
            ads.CloseBanner();
        }

        #endregion

        #region 插屏
        public void CreateInterstitial()
        {
            ads.CreateInterstitial();
        }

        public void LoadInterstitial()
        {
            // Both outcomes reload after 0.1 seconds, so an interstitial is requested again after
            // every failure and every close, with no limit.
            int errorId = CreateCallBackID(() =>
            {
                WaitForSeconds(0.1f, LoadInterstitial);
            });
            int closeId = CreateCallBackID(() =>
            {
                WaitForSeconds(0.1f, LoadInterstitial);
            });
            ads.LoadInterstitial(() =>
            {
                AddCommond(errorId);
                callBackEvents.Remove(closeId);
            }, () =>
            {
                AddCommond(closeId);
                callBackEvents.Remove(errorId);
            });
        }
        /// <summary>
        /// 展示插屏
        /// </summary>
        public void ShowInterstitial(Action callBack)
        {
            // When nothing is loaded the method returns at once and callBack is never invoked, so
            // a caller waiting on it to continue gets no signal.
            if (!IsInterstitialLoaded)
            {
                return;
            }
            if (callBack != null)
            {
                // The stored wrapper runs in Update after the backend fires the lambda below. If
                // the backend never fires it, the entry stays in callBackEvents.
                int id = CreateCallBackID(() =>
                {
                    callBack();
                });
                ads.ShowInterstitial(() =>
                {
                    AddCommond(id);
                });
            }
            else
            {
                ads.ShowInterstitial(null);
            }
        }
        /// <summary>
        /// 关闭插屏
        /// </summary>
        public void CloseInterstitial()
        {
            ads.CloseInterstitial();
        }
        #endregion

        #region 视频
        public void CreateVideo()
        {
            ads.CreateVideo();
        }

        public void LoadVideo()
        {
            // Same retry pattern as LoadInterstitial: 0.1 seconds after an error or a close.
            int errorId = CreateCallBackID(() =>
            {
                WaitForSeconds(0.1f, LoadVideo);
            });
            int closeId = CreateCallBackID(() =>
            {
                WaitForSeconds(0.1f, LoadVideo);
            });
            ads.LoadVideo(() =>
            {
                AddCommond(errorId);
                callBackEvents.Remove(closeId);
            }, () =>
            {
                AddCommond(closeId);
                callBackEvents.Remove(errorId);
            });
        }
        /// <summary>
        /// 展示视频
        /// </summary>
        /// <param name="reward">视频获得奖励中的回调</param>
        public void ShowVideo(Action reward)
        {
            if (!IsVideoLoaded)
            {
                return;
            }
            // With a null reward the backend gets no callbacks and nothing is registered.
            if (reward == null)
            {
                ads.ShowVideo(null, null);
            }
            else
            {
                int id = CreateCallBackID(() =>
                {
                    reward();
                });
                // The first backend callback queues the reward and the second deletes it. If the
                // second arrives after the first but before the next Update, the queued id finds
                // no entry and the reward is not granted.
                ads.ShowVideo(() =>
                {
                    AddCommond(id);
                }, () =>
                {
                    callBackEvents.Remove(id);
                });
            }
        }
        /// <summary>
        /// 关闭视频
        /// </summary>
        public void CloseVideo()
        {
            ads.CloseVideo();
        }
        #endregion

        #region 全屏视频
        public void CreateFullVideo()
        {
            ads.CreateFullVideo();
        }

        public void LoadFullVideo()
        {
            // Same retry pattern as LoadVideo: 0.1 seconds after either outcome.
            int errorId = CreateCallBackID(() =>
            {
                WaitForSeconds(0.1f, LoadFullVideo);
            });
            int closeId = CreateCallBackID(() =>
            {
                WaitForSeconds(0.1f, LoadFullVideo);
            });
            ads.LoadFullVideo(() =>
            {
                AddCommond(errorId);
                callBackEvents.Remove(closeId);
            }, () =>
            {
                AddCommond(closeId);
                callBackEvents.Remove(errorId);
            });
        }
        /// <summary>
        /// 展示全屏视频
        /// </summary>
        /// <param name="callBack">视频获得奖励中的回调</param>
        public void ShowFullVideo(Action callBack)
        {
            // Returns without calling callBack when no full video is loaded.
            if (!IsFullVideoLoaded)
            {
                return;
            }
            if (callBack == null)
            {
                ads.ShowFullVideo(null);
            }
            else
            {
                int id = CreateCallBackID(() =>
                {
                    callBack();
                });
                // Only one backend callback is passed here, so the stored action is removed only
                // after that callback fires and Update runs it.
                ads.ShowFullVideo(() =>
                {
                    AddCommond(id);
                });
            }
        }
        /// <summary>
        /// 关闭全屏视频
        /// </summary>
        public void CloseFullVideo()
        {
            ads.CloseFullVideo();
        }
        #endregion
        /// <summary>
        /// 退出应用
        /// </summary>
        public void ExitGame()
        {
            // Exit goes through the backend here, while the QuitApplication overloads below end
            // the app directly.
            ads.ExitGame();
        }
        /// <summary>
        /// 华为退出游戏提示
        /// </summary>
        /// <param name="arg">传参</param>
        public void QuitApplication(string arg)
        {
            // arg is not read. Both overloads only call Application.Quit, which has no effect when
            // run in the Editor.
            Application.Quit();
        }
        public void QuitApplication()
        {
            Application.Quit();
        }
        /// <summary>
        /// 延迟后执行
        /// </summary>
        /// <param name="time">延迟时间</param>
        /// <param name="action">延迟执行事件</param>
        public void WaitForSeconds(float time, Action action)
        {
            // The coroutine runs on this component, so it stops if the game object is deactivated
            // or destroyed. The delay uses scaled time, so with Time.timeScale at 0 the action
            // waits until time resumes.
            StartCoroutine(_waitForSeconds(time, action));
        }

        IEnumerator _waitForSeconds(float time, Action action)
        {
            // new WaitForSeconds here is Unity's yield instruction, not the method of the same
            // name above.
            yield return new WaitForSeconds(time);
            action?.Invoke();
        }



        /// <summary>
        /// Reads the product name from data[2], so data needs at least three entries or the
        /// indexing throws. A name matching none of the branches changes nothing. Example: a record
        /// named 5200金币 adds 5200 through AddCoin.
        /// </summary>
        private void CheckPay(string[] data)
        {
            if (data[2].Equals("1600金币"))
            {
                AddCoin(1600);
            }
            else if (data[2].Equals("5200金币"))
            {
                AddCoin(5200);
            }
            else if (data[2].Equals("9200金币"))
            {
                AddCoin(9200);
            }
            else if (data[2].Equals("17000金币"))
            {
                AddCoin(17000);
            }
            else if (data[2].Equals("30000金币"))
            {
                AddCoin(30000);
            }
            else if (data[2].Equals("53000金币"))
            {
                AddCoin(53000);
            }
            else if (data[2].Equals("小刀皮肤1"))
            {
                // The flag key is read from the HasBuySkin preference, so the skin that gets
                // unlocked is whatever key other code saved there. All three skin names take this
                // same path.
                hasBuySkin = PlayerPrefs.GetString("HasBuySkin");
                PlayerPrefs.SetInt(hasBuySkin, 1);
                SELVADORAds.SetPayOffline(true);
            }
            else if (data[2].Equals("小刀皮肤2"))
            {
                hasBuySkin = PlayerPrefs.GetString("HasBuySkin");
                PlayerPrefs.SetInt(hasBuySkin, 1);
                SELVADORAds.SetPayOffline(true);
            }
            else if (data[2].Equals("小刀皮肤3"))
            {
                hasBuySkin = PlayerPrefs.GetString("HasBuySkin");
                PlayerPrefs.SetInt(hasBuySkin, 1);
                SELVADORAds.SetPayOffline(true);
            }else if (data[2].Equals("去广告"))
            {
                // Saves the ad-removal purchase as PayForAds = 1 directly, without going through
                // AddCoin.
                PlayerPrefs.SetInt("PayForAds", 1);
                SELVADORAds.SetPayOffline(true);
            }
        }
        public void AddCoin(int count)
        {
            // GetInt returns 0 when Coin is unset, so the first purchase starts from zero. For
            // example, 500 stored plus 1600 saves 2100, and then InitCoin is raised through
            // EventDispatcher.
            int coin = PlayerPrefs.GetInt("Coin");
            PlayerPrefs.SetInt("Coin",coin+count);
            EventDispatcher.TriggerEvent(GameCore.EMessageType.InitCoin);
            SELVADORAds.SetPayOffline(true);
        }

        public void SaveSplash(bool useSplash)
        {
            // Forwards the flag to the backend; like the other forwarders, it needs Start to have
            // run.
            ads.SaveSplash(useSplash);
        }

        public void SetGO(GameObject g)
        {
            // Only stores the reference in go; nothing else in this class reads it.
            go = g;
        }
    }

}
