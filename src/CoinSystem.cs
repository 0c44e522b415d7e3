/*
 * Manages persisted coins and game unlocks. Awake loads the unlock price table from CSV and builds
 * the static map of 15 game ids only if they are still null, so they survive later instances. It
 * then restores daily flags, the coin balance and the unlock level from PlayerPrefs. Unlocking
 * buys a game through SubCoin, whose callback marks it unlocked, saves its id and fires
 * UnLockedGame. AddCoin and SubCoin change CoinEntity.Instance.coin and write it back to
 * PlayerPrefs.
 */
using MiniGamesBall;
using System.Collections.Generic;
using UnityEngine;
using System;
using GameCore;
using CfgData;
public class CoinSystem : MonoBehaviour {
    public static CoinSystem instance;

    public static Dictionary<EGameId, bool> dicUnLockedGame;
    public static Dictionary<string, Dictionary<string, string>> dicUnLockedGameCfg;


    void Awake() {
        if (instance == null) {
            instance = this;
        }

        if (dicUnLockedGameCfg ==null) {
            dicUnLockedGameCfg = CfgReader.LoadCfgDataFormCSV("UnLockedGameCfg");
        }
        if (dicUnLockedGame == null) {
            dicUnLockedGame = new Dictionary<EGameId, bool> {
                { EGameId.Jump,true},
                { EGameId.Tower ,true},
                { EGameId.WELVELIA ,true},
                { EGameId.Game2048 ,true},
                { EGameId.Knife ,true},
                { EGameId.Star ,true},
                { EGameId.PuzzleBall ,true},
                { EGameId.Snake ,true},
                { EGameId.TQWZ ,true},
                { EGameId.KXTYT ,true},
                { EGameId.QCZJ ,true},
                { EGameId.QCYX ,true},
                { EGameId.BLOCK ,true},
                { EGameId.CANDY ,true},
                { EGameId.BICYCLE ,true}

        };
        }
            InitDataOnAwake();
    }

    void InitDataOnAwake() {
        if (PlayerPrefs.HasKey("data"))
        {
            // The day key is year, month and day joined, month and day in two digits each.
            DateTime now = System.DateTime.Now;
            string year = now.Year.ToString();
            string month = System.DateTime.Now.Month.ToString("00");
            string day = System.DateTime.Now.Day.ToString("00");
            string yearMonthDay = year + month + day;
            // On the first launch of a new day, the stored day key is replaced and isUpdateSkin
            // returns to 0. AdsClickTimes is left unchanged.
            if (yearMonthDay != PlayerPrefs.GetString("data"))
            {
                PlayerPrefs.SetString("data", yearMonthDay);
                PlayerPrefs.SetInt("isUpdateSkin", 0);
            }
        }
        else
        {
            // These values are written only on the very first run, when no day key exists.
            PlayerPrefs.SetInt("AdsClickTimes", 0);
            PlayerPrefs.SetString("data", System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString("00") + System.DateTime.Now.Day.ToString("00"));
            PlayerPrefs.SetInt("isUpdateSkin", 0);
        }
        CoinEntity.Instance.times = PlayerPrefs.GetInt("AdsClickTimes");
        if (PlayerPrefs.HasKey("Coin")) {
            CoinEntity.Instance.coin = PlayerPrefs.GetInt("Coin");
        } else {
            CoinEntity.Instance.coin = 0;
            PlayerPrefs.SetInt("Coin", 0);
        }
        // With no saved value, the unlock level defaults to 5.
        int GameId = 5;
        if (!PlayerPrefs.HasKey("GameId"))
        {
            GameId = 5;
            PlayerPrefs.SetInt("GameId", GameId);
        }
        else
        {
            GameId = PlayerPrefs.GetInt("GameId");
        }

        // Each index is cast to EGameId. With GameId 5, indexes 0 to 5 are marked unlocked and 6
        // to 14 locked, and an event is fired for every one.
        for (int i = 0; i < dicUnLockedGame.Count; i++) {
            if (i <= GameId)
            {
                EventDispatcher.TriggerEvent<EGameId>(EMessageType.UnLockedGame, (EGameId)i);
                dicUnLockedGame[(EGameId)i] = true;
            }
            else
            {
                EventDispatcher.TriggerEvent<EGameId>(EMessageType.LockedGame, (EGameId)i);
                dicUnLockedGame[(EGameId)i] = false;
            }
        }
    }

    //解锁游戏功能
    public void UnLocked(EGameId eGameId) {
        if (dicUnLockedGame.ContainsKey(eGameId)) { 
            if(dicUnLockedGame[eGameId]==true) {
            }
            else {
                // The Price entry is looked up with the enum value plus one, so id 6 reads entry
                // 7. int.Parse throws if the entry is not a number.
                int price = int.Parse(CfgReader.ReadCfg("Price",(int)eGameId+1, dicUnLockedGameCfg));
                // The callback runs only if SubCoin actually deducts. With too few coins, nothing
                // changes and no event is fired.
                SubCoin(value: price, delSubCoin: () => {
                    dicUnLockedGame[eGameId] = true;
                    // The next InitDataOnAwake unlocks every index up to this saved id.
                    PlayerPrefs.SetInt("GameId", (int)eGameId);
                      EventDispatcher.TriggerEvent<EGameId>(EMessageType.UnLockedGame, eGameId);

                });
            }
        }
        else {
            Debug.LogError("不存在" + eGameId);
        }
    }
    //判断游戏功能是否解锁
    public bool IfUnLocked(EGameId eGameId) {
        if (dicUnLockedGame.ContainsKey(eGameId)) { 
            return true;
        }
        else
        {
            Debug.LogError("不存在" + eGameId);
            return false;
        }
    }

    public void AddCoin(int value, DelAddCoin delAddCoin =null) {
 
        // The callback runs before the new total is saved.
        CoinEntity.Instance.coin += value;
        if (delAddCoin != null)
        {
            delAddCoin();
        }

        PlayerPrefs.SetInt("Coin", CoinEntity.Instance.coin);
    }




    public void SubCoin(int value, DelSubCoin delSubCoin = null) {
        // An equal balance is enough: 10 coins minus a price of 10 leaves 0, and the callback
        // runs.
        if (CoinEntity.Instance.coin >= value) {
            CoinEntity.Instance.coin -= value;
            if (delSubCoin != null) {
                delSubCoin();

            }
            PlayerPrefs.SetInt("Coin", CoinEntity.Instance.coin);
        }
    }


    public bool CheckCoin(EGameId eGameId) {
        int price = int.Parse(CfgReader.ReadCfg("Price", (int)eGameId+1, dicUnLockedGameCfg));
        // This uses the same Price lookup as UnLocked, so the two agree on the cost.
        return CoinEntity.Instance.coin >= price;
    }
}
