/*
 * Runs the daily sign-in: once DateInfo.CheckDateTime allows it, the consecutive sign-in count
 * goes up by one, the count and the current time are saved to PlayerPrefs, the reward for that day
 * of a seven-day cycle is paid, and InitSignUI is raised with the new count so the sign-in panel
 * can redraw. Signed and VideoSigned follow the same flow and differ only in which reward table
 * they call. The video table pays exactly twice the coins of the plain one. A reward is either
 * coins, credited at once with a flying-coin effect, or a game unlock on days 3, 5 and 7 of the
 * first week.
 */
using MiniGamesHall;
using System;
using UnityEngine;
using UnityEngine.UI;
using BelteLio;

public class SignSystem : MonoBehaviour
{
    /// <summary>
    /// Shared handle that SignUI calls through; it is set by the first SignSystem to wake and keeps
    /// pointing at it, so a later copy stays alive but cannot be reached through this field.
    /// </summary>
    public static SignSystem instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// 签到执行的方法
    /// </summary>
    public void Signed(Transform orginTrans, Transform targetTrans)
    {
        // Nothing happens, not even the InitSignUI event, unless CheckDateTime returns true;
        // SignUI tests the same condition before it calls in.
        if (DateInfo.Instance.CheckDateTime())
        {
            //签到次数+1
            DateInfo.Instance.signedCount += 1;
            // The count is raised and stored before the reward is chosen, so the reward switch
            // sees the new value: a first sign-in moves 0 to 1 and pays the day-1 reward. The
            // in-memory dateTime and the saved DateTime string come from two separate DateTime.Now
            // calls, each in the current culture's default format.
            DateInfo.Instance.dateTime = System.DateTime.Now.ToString();

            //连续签到次数
            PlayerPrefs.SetInt("SignedCount", DateInfo.Instance.signedCount);
            //记录签到时的时间日期
            PlayerPrefs.SetString("DateTime", System.DateTime.Now.ToString());

            //根据签到天数解锁签到
            SignUnLockedGame(orginTrans, targetTrans);

            // Raised last, after the reward and any unlock dialog have started, carrying the count
            // just saved; SignUI.InitSignedUI listens for it to redraw the buttons and the week's
            // toggles.
            EventDispatcher.TriggerEvent(GameCore.EMessageType.InitSignUI, DateInfo.Instance.signedCount);
        }
    }
    /// <summary>
    /// 视频签到执行的方法
    /// </summary>
    public void VideoSigned(Transform orginTrans, Transform targetTrans)
    {
        // Same gate and bookkeeping as Signed; only the reward table called afterwards differs.
        if (DateInfo.Instance.CheckDateTime())
        {
            //签到次数+1
            DateInfo.Instance.signedCount += 1;
            DateInfo.Instance.dateTime = System.DateTime.Now.ToString();

            //连续签到次数
            PlayerPrefs.SetInt("SignedCount", DateInfo.Instance.signedCount);
            //记录签到时的时间日期
            PlayerPrefs.SetString("DateTime", System.DateTime.Now.ToString());

            //根据签到天数解锁签到
            VideoSignUnLockedGame(orginTrans, targetTrans);

            EventDispatcher.TriggerEvent(GameCore.EMessageType.InitSignUI, DateInfo.Instance.signedCount);
        }
    }


    /// <summary>
    /// 根据签到天数解锁签到
    /// </summary>
    public void SignUnLockedGame(Transform orginTrans, Transform targetTrans)
    {
        // The day within the week is the count modulo 7, so day 7 lands on case 0. Worked: count
        // 10 gives 3 and is past the first week, so 100 coins; count 3 gives 3 inside the first
        // week, so the PuzzleBall unlock instead; count 14 gives 0 and, being over 7, pays 300
        // coins.
        switch (DateInfo.Instance.signedCount % 7)
        {
            case 0:
                // Count 7 ends the first week and unlocks TQWZ; every later multiple of 7 pays 300
                // coins. A count of 0 matches neither branch and grants nothing.
                if (DateInfo.Instance.signedCount > 7)
                {
                    // Coins are credited right away, but the InitCoin event that refreshes the
                    // coin display is raised only from the callback handed to CoinsEffect.Play,
                    // which animates from orginTrans toward targetTrans.
                    CoinSystem.instance.AddCoin(300);
                    CoinsEffect.instance.Play(orginTrans, targetTrans, () =>
                    {
                        EventDispatcher.TriggerEvent(GameCore.EMessageType.InitCoin);
                    });
                }
                else if (DateInfo.Instance.signedCount == 7)
                {
                    // An unlock shows tipUI, marks the game unlocked in the shared dictionary and
                    // saves its id under GameId, overwriting any id an earlier unlock saved; the
                    // dialog's positive callback hides tipUI again.
                    UIHall.tipUI.gameObject.SetActive(true);
                    CoinSystem.dicUnLockedGame[EGameId.TQWZ] = true;
                    PlayerPrefs.SetInt("GameId", (int)EGameId.TQWZ);
                    EventDispatcher.TriggerEvent(GameCore.EMessageType.ShowDialog, LanguageDefine.Get(LanguageKey.Tips), string.Format(LanguageDefine.Get(LanguageKey.SignToUnlockGame), LanguageDefine.Get(LanguageKey.BallKing)), (DelPositive)(() =>
                         {
                             UIHall.tipUI.gameObject.SetActive(false);
                         }));
                }
                break;
            case 1:
                CoinSystem.instance.AddCoin(20);
                CoinsEffect.instance.Play(orginTrans, targetTrans, () =>
                {
                    EventDispatcher.TriggerEvent(GameCore.EMessageType.InitCoin);
                });
                break;
            case 2:
                CoinSystem.instance.AddCoin(50);
                CoinsEffect.instance.Play(orginTrans, targetTrans, () =>
                {
                    EventDispatcher.TriggerEvent(GameCore.EMessageType.InitCoin);
                });
                break;
            case 3:
                // Days 3 and 5 unlock a game only while the count is at most 7; in later weeks the
                // same days pay coins, 100 and 160 here.
                if (DateInfo.Instance.signedCount <= 7)
                {
                    UIHall.tipUI.gameObject.SetActive(true);
                    CoinSystem.dicUnLockedGame[EGameId.PuzzleBall] = true;
                    PlayerPrefs.SetInt("GameId", (int)EGameId.PuzzleBall);
                    EventDispatcher.TriggerEvent(GameCore.EMessageType.ShowDialog, LanguageDefine.Get(LanguageKey.Tips), string.Format(LanguageDefine.Get(LanguageKey.SignToUnlockGame), LanguageDefine.Get(LanguageKey.StarsTunnel)), (DelPositive)(() =>
                    {
                        UIHall.tipUI.gameObject.SetActive(false);
                    }));
                }
                else
                {
                    CoinSystem.instance.AddCoin(100);
                    CoinsEffect.instance.Play(orginTrans, targetTrans, () =>
                    {
                        EventDispatcher.TriggerEvent(GameCore.EMessageType.InitCoin);
                    });
                }
                break;
            case 4:
                CoinSystem.instance.AddCoin(120);
                CoinsEffect.instance.Play(orginTrans, targetTrans, () =>
                {
                    EventDispatcher.TriggerEvent(GameCore.EMessageType.InitCoin);
                });
                break;
            case 5:
                if (DateInfo.Instance.signedCount <= 7)
                {
                    UIHall.tipUI.gameObject.SetActive(true);
                    CoinSystem.dicUnLockedGame[EGameId.Snake] = true;
                    PlayerPrefs.SetInt("GameId", (int)EGameId.Snake);
                    EventDispatcher.TriggerEvent(GameCore.EMessageType.ShowDialog, LanguageDefine.Get(LanguageKey.Tips), string.Format(LanguageDefine.Get(LanguageKey.SignToUnlockGame), LanguageDefine.Get(LanguageKey.Snake)), (DelPositive)(() =>
                    {
                        UIHall.tipUI.gameObject.SetActive(false);
                    }));
                }
                else
                {
                    CoinSystem.instance.AddCoin(160);
                    CoinsEffect.instance.Play(orginTrans, targetTrans, () =>
                    {
                        EventDispatcher.TriggerEvent(GameCore.EMessageType.InitCoin);
                    });
                }

                break;
            case 6:
                CoinSystem.instance.AddCoin(200);
                CoinsEffect.instance.Play(orginTrans, targetTrans, () =>
                {
                    EventDispatcher.TriggerEvent(GameCore.EMessageType.InitCoin);
                });
                break;
            // Reached only when the remainder is negative, which in C# needs a negative
            // signedCount; it hides tipUI and grants nothing.
            default:
                UIHall.tipUI.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// 根据视频签到天数解锁签到
    /// </summary>
    public void VideoSignUnLockedGame(Transform orginTrans, Transform targetTrans)
    {
        // Same schedule as SignUnLockedGame with every coin amount doubled: 40, 100, 200, 240, 320
        // and 400 for days 1 to 6, and 600 for multiples of 7 after the first week. The three
        // unlocks are identical.
        switch (DateInfo.Instance.signedCount % 7)
        {
            case 0:
                if (DateInfo.Instance.signedCount > 7)
                {
                    CoinSystem.instance.AddCoin(600);
                    CoinsEffect.instance.Play(orginTrans, targetTrans, () =>
                    {
                        EventDispatcher.TriggerEvent(GameCore.EMessageType.InitCoin);
                    });
                }
                else if (DateInfo.Instance.signedCount == 7)
                {
                    UIHall.tipUI.gameObject.SetActive(true);
                    CoinSystem.dicUnLockedGame[EGameId.TQWZ] = true;
                    PlayerPrefs.SetInt("GameId", (int)EGameId.TQWZ);
                    EventDispatcher.TriggerEvent(GameCore.EMessageType.ShowDialog, LanguageDefine.Get(LanguageKey.Tips), string.Format(LanguageDefine.Get(LanguageKey.SignToUnlockGame), LanguageDefine.Get(LanguageKey.BallKing)), (DelPositive)(() =>
                      {
                          UIHall.tipUI.gameObject.SetActive(false);
                      }));
                }
                break;
            case 1:
                CoinSystem.instance.AddCoin(40);
                CoinsEffect.instance.Play(orginTrans, targetTrans, () =>
                {
                    EventDispatcher.TriggerEvent(GameCore.EMessageType.InitCoin);
                });
                break;
            case 2:
                CoinSystem.instance.AddCoin(100);
                CoinsEffect.instance.Play(orginTrans, targetTrans, () =>
                {
                    EventDispatcher.TriggerEvent(GameCore.EMessageType.InitCoin);
                });
                break;
            case 3:
                // As in the plain table, day 3 and day 5 unlock games only in the first week and
                // pay 200 and 320 coins afterwards.
                if (DateInfo.Instance.signedCount <= 7)
                {
                    UIHall.tipUI.gameObject.SetActive(true);
                    CoinSystem.dicUnLockedGame[EGameId.PuzzleBall] = true;
                    PlayerPrefs.SetInt("GameId", (int)EGameId.PuzzleBall);
                    EventDispatcher.TriggerEvent(GameCore.EMessageType.ShowDialog, LanguageDefine.Get(LanguageKey.Tips), string.Format(LanguageDefine.Get(LanguageKey.SignToUnlockGame), LanguageDefine.Get(LanguageKey.StarsTunnel)), (DelPositive)(() =>
                      {
                          UIHall.tipUI.gameObject.SetActive(false);
                      }));
                }
                else
                {
                    CoinSystem.instance.AddCoin(200);
                    CoinsEffect.instance.Play(orginTrans, targetTrans, () =>
                    {
                        EventDispatcher.TriggerEvent(GameCore.EMessageType.InitCoin);
                    });
                }
                break;
            case 4:
                CoinSystem.instance.AddCoin(240);
                CoinsEffect.instance.Play(orginTrans, targetTrans, () =>
                {
                    EventDispatcher.TriggerEvent(GameCore.EMessageType.InitCoin);
                });
                break;
            case 5:
                if (DateInfo.Instance.signedCount <= 7)
                {
                    UIHall.tipUI.gameObject.SetActive(true);
                    CoinSystem.dicUnLockedGame[EGameId.Snake] = true;
                    PlayerPrefs.SetInt("GameId", (int)EGameId.Snake);
                    EventDispatcher.TriggerEvent(GameCore.EMessageType.ShowDialog, LanguageDefine.Get(LanguageKey.Tips), string.Format(LanguageDefine.Get(LanguageKey.SignToUnlockGame), LanguageDefine.Get(LanguageKey.Snake)), (DelPositive)(() =>
                    {
                        UIHall.tipUI.gameObject.SetActive(false);
                    }));
                }
                else
                {
                    CoinSystem.instance.AddCoin(320);
                    CoinsEffect.instance.Play(orginTrans, targetTrans, () =>
                    {
                        EventDispatcher.TriggerEvent(GameCore.EMessageType.InitCoin);
                    });
                }

                break;
            case 6:
                CoinSystem.instance.AddCoin(400);
                CoinsEffect.instance.Play(orginTrans, targetTrans, () =>
                {
                    EventDispatcher.TriggerEvent(GameCore.EMessageType.InitCoin);
                });
                break;
            // Negative counts only, as in the plain table.
            default:
                UIHall.tipUI.gameObject.SetActive(false);
                break;
        }
    }

}
