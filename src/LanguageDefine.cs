/*
 * Builds two tables, Chinese and English, that map each LanguageKey to display text, and returns
 * the entry for the language chosen by ReliveData.lanuageValue. The static constructor fills both
 * tables once, before Get or either field is first used. Some entries carry {0} or {1}
 * placeholders that callers fill with string.Format; the Revive and UnlockGame texts feed the coin
 * prompts on the relive and unlock screens.
 */
using System.Collections.Generic;
using UnityEngine;


//语言键值对集合
public class LanguageDefine
{
    /// <summary>
    /// Public and mutable: any code can add or replace entries at run time, and Get reads whatever
    /// is here at the moment of the call.
    /// </summary>
    public static Dictionary<LanguageKey, string> chineseDic;
    public static Dictionary<LanguageKey, string> englishDic;

    /// <summary>
    /// Entries are assigned through the indexer rather than Add, so a key listed twice keeps its
    /// last text instead of throwing.
    /// </summary>
    static LanguageDefine()
    {
        chineseDic = new Dictionary<LanguageKey, string>();
        englishDic = new Dictionary<LanguageKey, string>();

        chineseDic[LanguageKey.Tips] = "提示";
        englishDic[LanguageKey.Tips] = "Tip";

        chineseDic[LanguageKey.StarsTunnel] = "拼图";
        englishDic[LanguageKey.StarsTunnel] = "Stars Tunnel";

        chineseDic[LanguageKey.GetHint] = "是否观看广告获得线索？";
        englishDic[LanguageKey.GetHint] = "Do you watch ads for hint?";

        chineseDic[LanguageKey.Snake] = "贪吃蛇";
        englishDic[LanguageKey.Snake] = "Snake";

        chineseDic[LanguageKey.Knife] = "飞刀";
        englishDic[LanguageKey.Knife] = "Knife";

        chineseDic[LanguageKey.BallKing] = "消除方块";
        englishDic[LanguageKey.BallKing] = "Ball King";

        chineseDic[LanguageKey.Unopen] = "未开放";
        englishDic[LanguageKey.Unopen] = "Unopen";

        // Texts with {0} or {1} must go through string.Format with enough arguments; shown
        // directly, the braces appear on screen.
        chineseDic[LanguageKey.HasUnlocked] = "该{0}已解锁";
        englishDic[LanguageKey.HasUnlocked] = "This {0} has unlocked.";

        chineseDic[LanguageKey.HasSigned] = "已签到";
        englishDic[LanguageKey.HasSigned] = "HasSigned";

        chineseDic[LanguageKey.CommonSign] = "普通签到";
        englishDic[LanguageKey.CommonSign] = "CommonSign";

        chineseDic[LanguageKey.VideoSign] = "广告签到获得金币";
        englishDic[LanguageKey.VideoSign] = "VideoSignAndGetCoins";

        chineseDic[LanguageKey.LookAdsGet] = "看广告获得{0}";
        englishDic[LanguageKey.LookAdsGet] = "Can get {0} by looking Ads";

        chineseDic[LanguageKey.UserName] = "用户名：{0}";
        englishDic[LanguageKey.UserName] = "Name : {0}";

        // Two placeholders: {0} takes the level number and {1} the coin price.
        chineseDic[LanguageKey.UnLockLevel] = "开启第{0}关可以花费{1}金币或者观看视频广告来解锁";
        englishDic[LanguageKey.UnLockLevel] = "To unlock {0} level by {1} coins or look Ads";

        chineseDic[LanguageKey.NoVideo] = "无可用视频";
        englishDic[LanguageKey.NoVideo] = "No Video";

        chineseDic[LanguageKey.Confirm] = "确认";
        englishDic[LanguageKey.Confirm] = "Confirm";

        chineseDic[LanguageKey.Cancel] = "取消";
        englishDic[LanguageKey.Cancel] = "Cancel";

        chineseDic[LanguageKey.GetUserInfoFail] = "获取用户信息失败";
        englishDic[LanguageKey.GetUserInfoFail] = "Failed to get user information";

        chineseDic[LanguageKey.LoginFail] = "登录失败";
        englishDic[LanguageKey.LoginFail] = "Failed to login";

        chineseDic[LanguageKey.LoginSuccess] = "登录成功";
        englishDic[LanguageKey.LoginSuccess] = "Succeed to login";

        chineseDic[LanguageKey.Landing] = "登陆";
        englishDic[LanguageKey.Landing] = "login";

        chineseDic[LanguageKey.HasLogined] = "已登陆";
        englishDic[LanguageKey.HasLogined] = "HasLoginedin";

        chineseDic[LanguageKey.LandingToGet] = "登陆FB获得";
        englishDic[LanguageKey.LandingToGet] = "Login to get";

        chineseDic[LanguageKey.LoginToGetCoin] = "登陆成功,获得{0}金币";
        englishDic[LanguageKey.LoginToGetCoin] = "Login in successfully and get {0} coin.";

        chineseDic[LanguageKey.QuitLanding] = "是否退出登陆?";
        englishDic[LanguageKey.QuitLanding] = "Do you want to log out?";

        chineseDic[LanguageKey.ShareFail] = "分享失败";
        englishDic[LanguageKey.ShareFail] = "Failed to share";

        // The limit of 5 is written into the text itself, in both languages, and is not filled
        // from a value.
        chineseDic[LanguageKey.TodayGetCount] = "今日已获得{0}/5次";
        englishDic[LanguageKey.TodayGetCount] = "Get {0}/5 times today";

        chineseDic[LanguageKey.SignToUnlockGame] = "签到成功，成功解锁游戏-{0}";
        englishDic[LanguageKey.SignToUnlockGame] = "New game {0} successfully unclocked by sign!";

        chineseDic[LanguageKey.LoadAdsFailure] = "加载广告失败";
        englishDic[LanguageKey.LoadAdsFailure] = "Load video ad failure";

        chineseDic[LanguageKey.LackAppleOrCoin] = "你的苹果以及金币不够哦！";
        englishDic[LanguageKey.LackAppleOrCoin] = "No enough apple and coin.";

        chineseDic[LanguageKey.Revive] = "是否花费{0}金币进行复活";
        englishDic[LanguageKey.Revive] = "Do you want to spend {0} coin to revive";

        chineseDic[LanguageKey.LackCoin] = "金币不足";
        englishDic[LanguageKey.LackCoin] = "Lack of gold coins";

        chineseDic[LanguageKey.UnlockGame] = "是否花费{0}金币解锁该游戏";
        englishDic[LanguageKey.UnlockGame] = "Do you want to spend {0} coin to unlock the game?";

        chineseDic[LanguageKey.UnlockSuccess] = "新解锁成功";
        englishDic[LanguageKey.UnlockSuccess] = "New game successfully unclocked!";

        chineseDic[LanguageKey.UnlockFailure] = "金币不足,需要{0}金币才能解锁";
        englishDic[LanguageKey.UnlockFailure] = "Gold coins are insufficient, you need {0} gold coins to unlock the game.";

        chineseDic[LanguageKey.UnlockPrev] = "请解锁上一个游戏";
        englishDic[LanguageKey.UnlockPrev] = "Please unclock the previous game first.";

        // Despite the key name, this text offers a revive for watching an ad;
        // Tower_ButtonFreeRevive shows it once a video is ready.
        chineseDic[LanguageKey.GoldRevive] = "看广告复活";
        englishDic[LanguageKey.GoldRevive] = "Look Ads to Revive";
    }


    /// <summary>
    /// Value 0 selects Chinese and 1 selects English. A key missing from the chosen table returns a
    /// marker built from a prefix and the enum member's name, e.g. "not find Tips" in English, so
    /// missing text shows on screen instead of throwing. Any other language value returns a message
    /// containing that number.
    /// </summary>
    public static string Get(LanguageKey key)
    {
        // The language value is read on every call, so a change takes effect on the next Get
        // without rebuilding the tables.
        if (ReliveData.lanuageValue == 0)
        {
            if (chineseDic.ContainsKey(key))
            {
                return chineseDic[key];
            }
            else
            {
                return "没有找到 " + key;
            }
        }
        else if (ReliveData.lanuageValue == 1)
        {
            if (englishDic.ContainsKey(key))
            {
                return englishDic[key];
            }
            else
            {
                return "not find " + key;
            }
        }
        else
        {
            return "not find language data " + ReliveData.lanuageValue;
        }
    }
}
