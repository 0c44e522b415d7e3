/*
 * Boots the program to the hall, drives it through clicks on object paths, and then reads texts,
 * PlayerPrefs and the static tables the hall keeps. The tests seed dates and counters in
 * PlayerPrefs, before boot or between steps, and call ForgetDates so that DateInfo rereads them;
 * this makes the hall see a new day or the same day. BootWithAds sets GameMgr.isHaveAds before
 * boot for the tests that need a video ad; without it the hall shows its no-video states. The path
 * constants share the GamesBoxHall/ prefix so that each window's buttons and texts can be named
 * briefly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameCore;
using MiniGamesHall;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The hall from the start: coins, entering games, sign-in, shop, store, settings, tip, back and quit, small parts.</summary>
    public class HallTests : EngineTest
    {
        /// <summary>
        /// Path prefixes under the hall root; each ends in a slash so a child name can be appended
        /// directly.
        /// </summary>
        const string H = "GamesBoxHall/", Sign = H + "SignUI/Panel/", Tip = H + "TipUI/Panel/", HallCoin = H + "ImageCoin/TextCoin";
        const string Shop = H + "ShopUI/Content/ButtonAddCoin/", Store = H + "StoreUI/", Login = H + "SettingUI/Content/ButtonLogin/";

        /// <summary>
        /// Yesterday in DateTime's default string form, the form these tests store dates in under
        /// PlayerPrefs.
        /// </summary>
        static string Yesterday => DateTime.Now.AddDays(-1).ToString();

        /// <summary>
        /// isHaveAds must be set before boot, because ResetProgramStatics clears it for every test.
        /// </summary>
        static void BootWithAds() { GameMgr.isHaveAds = true; BootToHall(); }

        [Fact]
        public void CoinsAreLoadedANewDayResetsItsKeysAndGamesUnlockUpToTheStoredId()
        {
            // Seeds an old "data" day, a set skin flag, a stored GameId of Snake and 50 coins.
            PlayerPrefs.SetString("data", "200011");
            PlayerPrefs.SetInt("isUpdateSkin", 1);
            PlayerPrefs.SetInt("GameId", (int)EGameId.Snake);
            PlayerPrefs.SetInt("Coin", 50);
            BootToHall();
            // On a new day the hall stores today in yyyyMMdd form and resets isUpdateSkin to 0.
            Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), PlayerPrefs.GetString("data"));
            Assert.Equal(0, PlayerPrefs.GetInt("isUpdateSkin"));
            // Games up to the stored GameId are unlocked: Snake is open, TQWZ is not.
            Assert.True(CoinSystem.dicUnLockedGame[EGameId.Snake]);
            Assert.False(CoinSystem.dicUnLockedGame[EGameId.TQWZ]);

            var coins = CoinSystem.instance;
            int paid = 0;
            // 50 + 25 = 75 coins. A cost of 76 fails without calling back; a cost of 75 succeeds,
            // calls back once and leaves 0.
            coins.AddCoin(25);
            coins.SubCoin(76, () => paid++); // too few: nothing
            Assert.Equal(0, paid);
            Assert.Equal(75, PlayerPrefs.GetInt("Coin"));
            coins.SubCoin(75, () => paid++);
            Assert.Equal(1, paid);
            Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        }

        [Fact]
        public void EachGameButtonEntersItsSceneAndAnUnknownKeyIsNotOpen()
        {
            // Button paths and expected scene names, split on spaces and paired by Chunk(2),
            // followed by the entry buttons that sit outside the scroll view.
            var buttons = ("AreaOne/ButtonJump JumpNew AreaOne/ButtonKnife KnifeHome AreaOne/Button2048 Game2048 AreaOne/ButtonStar Star " +
                "AreaOne/ButtonSnake Snake AreaOne/ButtonPuzzleBall PuzzleBall_SelectLevel AreaTwo/ButtonTQWZ BallTQWZ AreaTwo/ButtonWELVELIA BallWELVELIA " +
                "AreaTwo/ButtonTower Tower AreaThree/ButtonKXTYT KXTYT AreaThree/ButtonQCZJ QCZJ AreaThree/ButtonQCYX QCYX AreaThree/ButtonBLOCK BLOCK " +
                "AreaThree/ButtonCANDY CANDY AreaThree/ButtonBICYCLE BICYCLE").Split(' ').Chunk(2).Select(p => ("Scroll View/Viewport/Content/" + p[0], p[1]))
                .Concat(new[] { ("FirstPanel/JumpBtn", "JumpNew"), ("JumpHall/ButtonJump", "JumpNew"), ("MainUI/ButtonJump", "JumpNew"), ("MainUI/ButtonSnake", "Snake"),
                    ("MainUI/ButtonGame2048", "Game2048"), ("MainUI/ButtonTower", "Tower") }).ToArray();
            BootToHall();
            // The games themselves are tested elsewhere: blank scenes here, but Star keeps its layout (it shows the preloaded window).
            foreach (var scene in buttons.Select(b => b.Item2).Where(s => s != "Star").Distinct())
                EngineHost.RegisterScene(scene, () => new GameObject(scene + "Root"));
            // Each click must reach its scene within 0.7 s; the hall is then reloaded for the next
            // button.
            foreach (var (button, scene) in buttons)
            {
                Click(H + button);
                Run(0.7f);
                Assert.Equal(scene, SceneManager.GetActiveScene().name);
                Assert.NotNull(GameObject.Find(scene == "Star" ? "ModuleStar" : scene + "Root"));
                if (scene == "Star")
                    Assert.Contains(Enumerable.Range(0, FairyGUI.GRoot.inst.numChildren).Select(FairyGUI.GRoot.inst.GetChildAt),
                        w => w is MiniGamesStar.UIMain m && m.isShowing);
                Load("Hall");
                Frames();
            }
            Click(H + "FirstPanel/MoreBtn"); // closed for the rest of the run
            Load("Hall");
            Frames();
            Assert.False(Shown(H + "FirstPanel"));

            // An item key with no game behind it opens the tip with the not-open text.
            UIHall.instance.OnItemClick("x");
            Assert.True(UITip.Instance.isShowing);
            Assert.Equal("未开放", UITip.Instance.contentPane.GetChild("LabelTip").asTextField.text);
        }

        [Fact]
        public void SignInOnceADayFliesTheCoinsToTheHallAndTicksTheDay()
        {
            BootToHall();
            Assert.True(Shown(H + "SignUI")); // due: opened by itself
            // After 40 s with no ads, the video sign button shows its no-video text and is
            // disabled.
            Run(40);
            Assert.Equal("无可用视频", TextAt(Sign + "ButtonVideoSign/TextVideoSignBtn")); // no ads in this build
            Assert.False(ButtonAt(Sign + "ButtonVideoSign").interactable);

            // Signing pays 20 coins through the flying coins. The hall label reads 0 until the
            // flight ends a second later; then both sign buttons read signed and are disabled, and
            // only Day1 is ticked.
            Click(Sign + "ButtonSign");
            Assert.Equal("0", TextAt(HallCoin)); // still flying
            Assert.NotNull(GameObject.Find(H + "CoinsEffect/Coin"));
            Run(1);
            Assert.Equal("20", TextAt(HallCoin));
            Assert.Equal("已签到", TextAt(Sign + "ButtonSign/TextSignBtn"));
            Assert.Equal("已签到", TextAt(Sign + "ButtonVideoSign/TextVideoSignBtn"));
            Assert.False(ButtonAt(Sign + "ButtonSign").interactable || ButtonAt(Sign + "ButtonVideoSign").interactable);
            Assert.Equal(new[] { true, false }, new[] { "Day1", "Day2" }.Select(d => GameObject.Find(Sign + "ToggleGroup/" + d).GetComponent<Toggle>().isOn));

            SignSystem.instance.Signed(null, null); // again the same day: nothing
            Assert.Equal(20, PlayerPrefs.GetInt("Coin"));
            PlayerPrefs.SetString("DateTime", Yesterday); // the window reopened on the next day: the video sign can be pressed again
            ForgetDates();
            // Closing the window and reopening it through ButtonClaim rebuilds it with the faked
            // date, so both sign buttons can be pressed again.
            Click(Sign + "ButtonClose");
            Click(H + "ButtonClaim");
            Click(Sign + "ButtonVideoSign");
            Click(Sign + "ButtonSign");
            // Cleared again so that the reload reads today's saved sign date.
            ForgetDates();
            Load("Hall"); // a later start the same day: not due
            Frames();
            Assert.False(Shown(H + "SignUI"));
        }

        [Fact]
        public void VideoSignPaysDoubleThenTheCycleUnlocksInWeekOneAndPaysLaterWeeks()
        {
            // With ads, the video sign pays double: 40 coins instead of 20.
            BootWithAds();
            Run(0.5f);
            Assert.False(Shown(Sign + "ButtonVideoSign/ImageLoading")); // a video is ready
            Click(Sign + "ButtonVideoSign");
            Run(1);
            Assert.Equal("40", TextAt(HallCoin));
            // (signed before, coins paid, game unlocked on that day)
            var days = new (int count, int coins, EGameId unlocked, string name)[]
            {
                (1, 50, 0, null), (2, 0, EGameId.PuzzleBall, "拼图"), (3, 120, 0, null), (4, 0, EGameId.Snake, "贪吃蛇"),
                (5, 200, 0, null), (6, 0, EGameId.TQWZ, "消除方块"), (9, 100, 0, null), (11, 160, 0, null), (13, 300, 0, null),
            };
            // Each round fakes yesterday with SignedCount set, reopens the window and signs; the
            // count rises by one and the coin label shows the day's pay. On the third, fifth and
            // seventh sign of week one, the sign pays nothing but unlocks a game, stores its id in
            // GameId and shows a tip naming it. The 10th, 12th and 14th signs pay 100, 160 and 300
            // coins.
            foreach (var (count, pay, unlocked, name) in days)
            {
                PlayerPrefs.SetInt("SignedCount", count);
                PlayerPrefs.SetString("DateTime", Yesterday);
                // GameId is reset to 5 every round, so the id written by an unlocking sign can be
                // told apart.
                PlayerPrefs.SetInt("GameId", 5);
                ForgetDates();
                Click(Sign + "ButtonClose");
                Click(H + "ButtonClaim");
                int before = PlayerPrefs.GetInt("Coin");
                Click(Sign + "ButtonSign");
                Run(1);
                Assert.Equal(count + 1, PlayerPrefs.GetInt("SignedCount"));
                Assert.Equal(before + pay + "", TextAt(HallCoin));
                if (name == null) continue;
                Assert.True(CoinSystem.dicUnLockedGame[unlocked]);
                Assert.Equal((int)unlocked, PlayerPrefs.GetInt("GameId"));
                Assert.Equal("签到成功，成功解锁游戏-" + name, TextAt(Tip + "TextContent"));
                Click(Tip + "ButtonConfirm");
            }
            // After the last round every day toggle is on.
            Assert.True(GameObject.Find(Sign + "ToggleGroup").GetComponentsInChildren<Toggle>().All(t => t.isOn));
        }

        [Fact]
        public void ShopCountsAdsPerDayAndStopsAtFive()
        {
            // Three ads watched today and four shares dated yesterday: the ad count is kept, while
            // the share count starts again at 0.
            PlayerPrefs.SetInt("LookAdCount", 3);
            PlayerPrefs.SetString("LookAdDate", DateTime.Now.ToString());
            PlayerPrefs.SetInt("ShareCount", 4);
            PlayerPrefs.SetString("ShareGameDate", Yesterday);
            BootWithAds();
            Click(H + "ButtonShop");
            Assert.Equal("今日已获得3/5次", TextAt(Shop + "TextLookAdCount")); // today's count kept
            Assert.Equal("今日已获得0/5次", TextAt(H + "ShopUI/Content/ButtonShare/TextShareCount")); // a new day
            ButtonAt(Shop).onClick.Invoke(); // the video
            ButtonAt(Shop).onClick.Invoke(); // no video loaded now: the interstitial
            // Two ads of 20 coins each bring the total to 40 coins and the count to 5 of 5, which
            // is saved; the button is then disabled, and it stays disabled when the shop is
            // reopened.
            Run(1);
            Assert.Equal("40", TextAt(H + "ShopUI/Head/ImageCoin/TextCoin"));
            Assert.Equal("今日已获得5/5次", TextAt(Shop + "TextLookAdCount"));
            Assert.Equal(5, PlayerPrefs.GetInt("LookAdCount"));
            Assert.False(ButtonAt(Shop).interactable);
            Click(H + "ShopUI/Head/ButtonReturn");
            Click(H + "ButtonShop");
            Assert.False(ButtonAt(Shop).enabled);
        }

        [Fact]
        public void ShopWithoutAdsSaysNoVideoAfterFortySeconds()
        {
            BootToHall();
            Click(H + "ButtonShop");
            // Without ads, the button keeps its watch-ad text until the 40 s wait ends, then shows
            // no video and is disabled.
            Run(39);
            Assert.Equal("看广告获得20", TextAt(Shop + "Text"));
            Run(1.5f);
            Assert.Equal("无可用视频", TextAt(Shop + "Text"));
            Assert.False(ButtonAt(Shop).enabled);
        }

        [Fact]
        public void StoreOffersThreeLockedKnivesForTheDayAndPaysAWatchedAdOncePerAdDay()
        {
            PlayerPrefs.SetInt("KnifeUnlock_3", 1); // item knife-04 is owned
            BootWithAds();
            Click(H + "ButtonStore");
            // Offers reads the sprite names of the three knife slots on offer.
            string[] Offers() => Enumerable.Range(1, 3).Select(i => GameObject.Find(Store + "CoinScrollView (2)/skin" + i + "/skinImage").GetComponent<Image>().sprite.name).ToArray();
            var offers = Offers();
            // Three different knives, none of them already owned, saved under skin1 to skin3.
            Assert.Equal(3, offers.Distinct().Count());
            Assert.DoesNotContain("item knife-04", offers);
            Assert.Equal(offers, Enumerable.Range(1, 3).Select(i => PlayerPrefs.GetString("skin" + i)));

            Click(Store + "ButtonClickAds"); // no ad day saved yet: a new day
            Run(1);
            // A watched ad pays 30 coins and opens a tip saying so.
            Assert.Equal("30", TextAt(Store + "Head/ImageCoin/TextCoin"));
            Assert.Equal("获得30金币", TextAt(Tip + "TextContent"));
            Click(Tip + "ButtonPositive");

            // With today saved as the ad day, the reloaded hall keeps the same offers, and a
            // second ad only shows the used-up tip, leaving the coins at 30.
            PlayerPrefs.SetString("LookAdDate", DateTime.Now.ToString());
            ForgetDates();
            Load("Hall"); // later the same day: the same offers
            Frames();
            Click(H + "ButtonStore");
            Assert.Equal(offers, Offers());
            Click(Store + "ButtonClickAds");
            Run(1);
            Assert.Equal("今日次数用尽", TextAt(Tip + "TextContent"));
            Assert.Equal(30, PlayerPrefs.GetInt("Coin"));
        }

        [Fact]
        public void SavedLoginShowsTheNamePaysTheDailyBonusAndLogsOutOnConfirm()
        {
            // A saved login with a player name: opening settings shows the name and the logged-in
            // label, and pays the 20-coin daily bonus with a tip.
            PlayerPrefs.SetInt("IsLogin", 1);
            PlayerPrefs.SetString("PlayerName", "Ada");
            BootToHall();
            Click(H + "ButtonSetting");
            Assert.Equal("用户名：Ada", TextAt(Login + "TextContent"));
            Assert.Equal("已登陆", TextAt(Login + "Text"));
            Assert.Equal("登陆成功,获得20金币", TextAt(Tip + "TextContent"));
            Assert.Equal(20, PlayerPrefs.GetInt("Coin"));
            Click(Tip + "ButtonConfirm");
            Assert.False(Shown(H + "TipUI"));
            Click(H + "SettingUI/Head/ButtonReturn");
            Click(H + "ButtonSetting"); // opened again in the same run: paid once only
            Assert.False(Shown(H + "TipUI"));
            Assert.Equal(20, PlayerPrefs.GetInt("Coin"));

            ForgetDates(); // a later start the same day: no second bonus
            Load("Hall");
            Frames();
            Click(H + "ButtonSetting");
            Assert.False(Shown(H + "TipUI"));
            // CoinEntity holds the same total as PlayerPrefs: 20, from the single bonus.
            Assert.Equal(20, CoinEntity.Instance.coin);

            // Confirming the logout tip returns the login button to its logged-out texts, with its
            // coin reward shown again.
            Click(H + "SettingUI/Content/ButtonLogin");
            Assert.Equal("是否退出登陆?", TextAt(Tip + "TextContent"));
            Click(Tip + "ButtonPositive");
            Click(H + "SettingUI/Head/ButtonReturn");
            Click(H + "ButtonSetting"); // reopened: still logged out
            Assert.Equal("登陆FB获得", TextAt(Login + "TextContent"));
            Assert.Equal("登陆", TextAt(Login + "Text"));
            Assert.True(Shown(Login + "Content/TextCoin"));
        }

        [Fact]
        public void LanguageIsSavedRedrawsTheScreensAndSwitchesStringsAndFont()
        {
            // With English saved before boot, strings come from the English table and FairyGUI's
            // default font is Arial.
            PlayerPrefs.SetString("Language", "English");
            BootToHall();
            Assert.Equal("CommonSign", TextAt(Sign + "ButtonSign/TextSignBtn"));
            Assert.Equal("Arial", FairyGUI.UIConfig.defaultFont);
            Click(H + "ButtonSetting");
            Assert.Equal("English", TextAt(H + "SettingUI/Content/Dropdown/TextLanguage"));
            Assert.Equal("Login to get", TextAt(Login + "TextContent"));

            // Choosing the Chinese item saves it, redraws the settings texts, switches the
            // FairyGUI font and sets I2's current language to Chinese.
            Click(H + "SettingUI/Content/Dropdown/Item 0: 中文");
            Assert.Equal("中文", PlayerPrefs.GetString("Language"));
            Assert.Equal("中文", TextAt(H + "SettingUI/Content/Dropdown/TextLanguage"));
            Assert.Equal("登陆FB获得", TextAt(Login + "TextContent"));
            Assert.Equal("minijz", FairyGUI.UIConfig.defaultFont);
            Assert.Equal("Chinese", I2.Loc.LocalizationManager.CurrentLanguage);
        }

        [Fact]
        public void TipShowsTwoButtonsOrOneRunsTheCallbacksAndClosesByDefault()
        {
            BootToHall();
            var got = new List<string>();
            // ShowTip sends the two-button tip with title T, content C and the given callbacks.
            void ShowTip(DelPositive yes, DelNegative no) =>
                EventDispatcher.TriggerEvent<string, string, DelPositive, DelNegative>(EMessageType.ShowTip, "T", "C", yes, no);
            EventDispatcher.TriggerEvent(EMessageType.TipSetactive);
            EventDispatcher.TriggerEvent(EMessageType.InitTipButtonText, "好", "不"); // before showing: all three buttons are up
            // A two-button tip hides ButtonConfirm. Each button runs its own callback, and the
            // button texts set before showing remain.
            ShowTip(() => got.Add("yes"), () => got.Add("no"));
            Assert.Equal("T", TextAt(Tip + "TextTitle"));
            Assert.False(Shown(Tip + "ButtonConfirm"));
            Click(Tip + "ButtonPositive");
            Click(Tip + "ButtonNegative");
            Assert.Equal(new[] { "yes", "no" }, got);
            Assert.Equal("好", TextAt(Tip + "ButtonPositive/Text"));
            Assert.Equal("不", TextAt(Tip + "ButtonNegative/Text"));

            // With null callbacks a button just closes the tip, and the tip is removed from
            // GameMgr's window list.
            ShowTip(null, null);
            Click(Tip + "ButtonNegative"); // default: close
            Assert.False(Shown(H + "TipUI"));
            Assert.DoesNotContain(GameObject.Find(H).transform.Find("TipUI").gameObject, GameMgr.Instance.WindowLists);

            // Shown again by hand, to inspect what closing left behind.
            UIHall.tipUI.gameObject.SetActive(true);
            Assert.Equal("内容", TextAt(Tip + "TextContent")); // reset when closed
            // A dialog shows only ButtonConfirm with the confirm text set earlier. A second
            // ShowDialog replaces the first callback, so confirming runs neither.
            EventDispatcher.TriggerEvent<string, string, DelPositive>(EMessageType.ShowDialog, "T", "D", () => got.Add("first"));
            EventDispatcher.TriggerEvent<string, string, DelPositive>(EMessageType.ShowDialog, "T", "D", null); // replaces the first
            Assert.False(Shown(Tip + "ButtonPositive") || Shown(Tip + "ButtonNegative"));
            Assert.Equal("好", TextAt(Tip + "ButtonConfirm/Text"));
            Click(Tip + "ButtonConfirm");
            Assert.False(Shown(H + "TipUI"));
            Assert.DoesNotContain("first", got);
        }

        [Fact]
        public void EscapeClosesTheTopWindowOpensTheQuitPanelInTheHallAndGoesBackFromGames()
        {
            // The scenes Escape is tested from, and the scenes it leads to, are registered as
            // blank scenes.
            foreach (var scene in new[] { "Snake", "PuzzleBall_Main", "PuzzleBall_SelectLevel", "Game", "KXTYT" })
                EngineHost.RegisterScene(scene, () => new GameObject(scene + "Root"));
            BootToHall();
            void Escape(float wait = 0.1f) { EngineHost.PressKey(KeyCode.Escape); Run(wait); }
            // The first Escape closes the top window, the sign panel opened at boot. The next one
            // opens the quit panel, and a third closes it.
            Escape();
            Assert.False(Shown(H + "SignUI"));
            Assert.False(Shown(H + "QuitGamePanel"));
            Escape();
            Assert.True(Shown(H + "QuitGamePanel"));
            Escape(); // toggles it closed
            Assert.False(Shown(H + "QuitGamePanel"));

            // From the snake scene Escape returns to the hall; from PuzzleBall_Main it goes to
            // PuzzleBall_SelectLevel, and from Game to KXTYT.
            Click(H + "MainUI/ButtonSnake");
            Run(0.7f);
            Escape(0.7f);
            Assert.Equal("Hall", SceneManager.GetActiveScene().name);
            GameMgr.Instance.WindowLists.Clear(); // the sign panel the hall reopened
            foreach (var (from, to) in new[] { ("PuzzleBall_Main", "PuzzleBall_SelectLevel"), ("Game", "KXTYT") })
            {
                Load(from);
                Escape(0.7f);
                Assert.Equal(to, SceneManager.GetActiveScene().name);
            }

            Load("Hall");
            Frames();
            // The quit button records an exitGame call on the ads activity; the panel's Quit
            // button then requests the engine to quit.
            Click(H + "QuitBtn");
            Assert.Contains("exitGame", AdsSdk.Activity.Current.Calls);
            Click(H + "QuitGamePanel/BG/Quit");
            Assert.True(EngineHost.QuitRequested);
        }

        [Fact]
        public void SmallPartsPopupsDebugLinesDeferredCallbackAndPanels()
        {
            BootToHall();
            int ended = 0;
            // The effect holds two +30 texts and an empty one. The callback runs once, when the
            // clip ends between 0.9 and 1.1 s, and the effect is hidden.
            CoinEffect.instance.PlayCoinEffect(2, "+30", () => ended++);
            Assert.Equal(new[] { "+30", "+30", "" }, GameObject.Find(H + "CoinEffect").GetComponentsInChildren<Text>(true).Select(t => t.text));
            Run(0.9f);
            Assert.Equal(0, ended);
            Run(0.2f); // the clip ended
            Assert.Equal(1, ended);
            Assert.False(Shown(H + "CoinEffect"));

            // With debug on, the Info line and the AddMsg line appear together in one hall text
            // after two frames, each ending in a newline.
            Tools.isDebug = true;
            DebugUtil.Info("line one", true);
            Tools.AddMsg("line two");
            Frames(2);
            Assert.Contains(GameObject.Find("GamesBoxHall").GetComponentsInChildren<Text>(), t => t.text == "line one\nline two\n");

            int loaded = 0;
            // InitAd does not call back at once; it calls back within two frames.
            LoadAdsFinished.instance.InitAd(() => loaded++);
            Assert.Equal(0, loaded);
            Frames(2);
            Assert.Equal(1, loaded);

            Click(H + "ButtonStore");
            // The pay button hides itself when clicked, and the video hint's return button closes
            // the hint.
            Click(Store + "PayButton");
            Assert.False(Shown(Store + "PayButton"));
            var hall = GameObject.Find(H).transform;
            hall.Find("VideoHintUI").gameObject.SetActive(true);
            Click(H + "VideoHintUI/ButtonReturn");
            Assert.False(Shown(H + "VideoHintUI"));
            // Hiding the loading window resets its progress fill to 0.
            var progress = hall.Find("LoadingAdUI/ImageProgress").GetComponent<Image>();
            progress.transform.parent.gameObject.SetActive(true);
            progress.fillAmount = 0.5f;
            progress.transform.parent.gameObject.SetActive(false); // the next showing starts empty
            Assert.Equal(0f, progress.fillAmount);
        }

        [Fact]
        public void AdAreasShowOnlyWhenAdsCanFillThem()
        {
            // (ads, pass, native, relive) -> banner area (HideAds), video area (AdsHide), in-map ad background (LoadShowAdmob)
            var cases = new (bool ads, bool pass, bool native, bool relive, bool banner, bool video, bool inMap)[]
            {
                (false, false, false, false, false, false, false), (true, true, false, false, true, true, true),
                (true, false, false, false, false, false, false), (false, false, true, false, true, false, true),
                (true, false, true, false, true, true, true), (true, true, false, true, true, false, true),
            };
            // Each case sets the ad flags, builds the three ad areas from scratch and checks one
            // frame later which of them are active; Reset clears the flags before the next case.
            foreach (var c in cases)
            {
                SELVADORAds.Init(false, c.ads);
                SELVADORAds.SetPass(c.pass);
                SELVADORAds.SetNative(c.native);
                // _isRelive is private and static, so it is set by reflection; with it set, a pass
                // shows the banner and in-map areas but not the video area.
                if (c.relive) typeof(SELVADORAds).GetField("_isRelive", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
                var banner = new GameObject("Banner").AddComponent<HideAds>().gameObject;
                var video = new GameObject("Video").AddComponent<AdsHide>().gameObject;
                var bg = new GameObject("ImageVideoBg");
                bg.transform.SetParent(new GameObject("InMap").transform);
                bg.transform.parent.gameObject.AddComponent<LoadShowAdmob>();
                Frames();
                Assert.Equal((c.banner, c.video, c.inMap), (banner.activeSelf, video.activeSelf, bg.activeSelf));
                SELVADORAds.Reset();
            }
        }
    }
}
