/*
 * Drives the ads and billing code through the activity object Sdk.Current, whose Calls list
 * records, in order, each call the game sends it. Each test boots to the hall and then acts
 * through button clicks or direct calls on SELVADORAds, a channel or SDKConroller. It then checks
 * the recorded calls, PlayerPrefs values and UI texts. Sent and ShowsSent keep only the calls
 * added while one action runs. Frames and Run advance the engine, so queued SDK answers and timed
 * reloads land between assertions, and several checks depend on asserting both before and after
 * such a step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BelteLio.Ads;
using UnityEngine;
using Xunit;
using Sdk = AdsSdk.Activity;

namespace Tests
{
    /// <summary>Ads and billing through the Android bridge: SELVADORAds, AdsManager, the channel classes, SDKConroller.</summary>
    public class AdsTests : EngineTest
    {
        /// <summary>
        /// The list grows over the whole test, so checks work on its tail (Last, Skip) or on counts
        /// rather than on its full contents.
        /// </summary>
        static List<string> Calls => Sdk.Current.Calls;

        /// <summary>Boots "Launch" with the build's ads switch on and waits for the hall the server's "1" opens.</summary>
        static void Boot()
        {
            // Set before BootToHall so the hall's first start runs with ads on; the first test's
            // list of Create and Load calls depends on that.
            GameMgr.isHaveAds = true;
            BootToHall();
        }

        /// <summary>
        /// The private field "ads" is read by reflection, so renaming it makes GetField return null
        /// and every caller fail with a NullReferenceException.
        /// </summary>
        static BaseAds Channel() => (BaseAds)typeof(AdsManager).GetField("ads", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AdsManager.Instance);

        /// <summary>The calls starting with start that the activity received while act ran.</summary>
        static string Sent(string start, Action act)
        {
            // The count is taken before act so that only calls act adds are kept; with 10 calls
            // recorded and act adding "ShowVideo" and "LoadVideo", Sent("Show", act) gives
            // "ShowVideo", and it gives "" when none match.
            int n = Calls.Count;
            act();
            return string.Join(" ", Calls.Skip(n).Where(c => c.StartsWith(start)));
        }

        static string ShowsSent(Action act) => Sent("Show", act);

        [Fact]
        public void ShopAdWatchedToItsEndPaysThroughTheQueueThenReloads()
        {
            Boot();
            // The hall's first start made, then loaded, every ad type (pass, no native).
            Assert.Equal(new[] { "CreateBanner", "CreateInterstitial", "CreateVideo", "CreateFullVideo", "LoadBanner", "LoadInterstitial", "LoadVideo", "LoadFullVideo" },
                Calls.Where(c => c.StartsWith("Load") || c.StartsWith("Create") && c != "CreatePay"));
            Click("GamesBoxHall/ButtonShop");
            ButtonAt("GamesBoxHall/ShopUI/Content/ButtonAddCoin").onClick.Invoke();
            Assert.Equal("ShowVideo", Calls.Last(c => c.StartsWith("Show")));
            Frames(); // Reward and Close reach the listener: queued only
            Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
            Frames(); // AdsManager.Update runs them
            // Twenty coins are paid only once the second frame has run the queued reward.
            Assert.Equal(20, PlayerPrefs.GetInt("Coin"));
            Run(2);
            Assert.Equal("20", TextAt("GamesBoxHall/ImageCoin/TextCoin"));
            // One video load came from boot and the second from the reload after the watched video
            // closed.
            Assert.Equal(2, Calls.Count(c => c == "LoadVideo"));

            Click("GamesBoxHall/QuitBtn");
            Assert.Equal("exitGame", Calls.Last());
            Assert.NotNull(GameObject.Find("GamesBoxHall/QuitGamePanel"));
        }

        [Fact]
        public void GatesPickWhichAdShows()
        {
            Boot();
            SELVADORAds.SetNative(false); // as the layout's AdsManager.isHaveNative may have set it
            Action safe = () => SELVADORAds.ShowInterstitialForSafe(null), force = () => SELVADORAds.ShowVideoForForce(null);
            SELVADORAds.Init(true, true); // first packet
            // With the first-packet flag on, neither gate shows anything.
            Assert.Equal("", ShowsSent(safe) + ShowsSent(force));
            SELVADORAds.Init(false, false); // no ads
            Assert.Equal("", ShowsSent(safe) + ShowsSent(force) + Sent("Load", SELVADORAds.OnInit));
            Assert.False(SELVADORAds.JudgeAds());
            SELVADORAds.SetNative(true);
            Assert.True(SELVADORAds.JudgeAds());
            SELVADORAds.SetNative(false);

            SELVADORAds.Init(false, true);
            SELVADORAds.SetPayAds(true); // paid removal stops only the safe one
            Assert.Equal("", ShowsSent(safe));
            // Each force call sends the first loaded ad of full video, video and interstitial in
            // that order, and a shown ad stays unloaded until it is reloaded, so the fourth call
            // finds none.
            Assert.Equal("ShowFullVideo", ShowsSent(force));
            Assert.Equal("ShowVideo", ShowsSent(force));
            Assert.Equal("ShowInterstitial", ShowsSent(force));
            Assert.Equal("", ShowsSent(force));
            Assert.False(SELVADORAds.IsVideoLoaded());
            Run(0.2f); // closed: each loaded again 0.1 s later
            Assert.Equal("ShowFullVideo", ShowsSent(force));

            SELVADORAds.SetPayAds(false);
            SELVADORAds.SetPass(false);
            Assert.Equal("", ShowsSent(safe) + ShowsSent(force) + Sent("Load", SELVADORAds.OnInit));
            SELVADORAds.SetPass(true);
            SELVADORAds.SetPayAds(true); // OnInit's branches: paid removal with a pass drops the banner, native wins
            // The banner is absent from this OnInit's loads, while the other three types still
            // load.
            Assert.Equal("LoadInterstitial LoadVideo LoadFullVideo", Sent("Load", SELVADORAds.OnInit));
            SELVADORAds.SetPayAds(false);
            SELVADORAds.SetPass(false);
            SELVADORAds.SetNative(true); // native stands in for the pass
            Assert.False(SELVADORAds.IsInterstitialLoaded);
            // The interstitial is not loaded, yet with native on the safe call still sends
            // ShowInterstitial.
            Assert.Equal("ShowInterstitial", ShowsSent(safe));
            Assert.Equal("ShowFullVideo", ShowsSent(force));
            Assert.Equal("LoadBanner LoadInterstitial LoadVideo LoadFullVideo", Sent("Load", SELVADORAds.OnInit));
        }

        [Fact]
        public void AdsReloadAfterACloseOrAnError()
        {
            Boot();
            // Counts exact names, so "LoadBanner" is counted apart from every other Load call.
            int Loads(string type) => Calls.Count(c => c == "Load" + type);
            AdsManager.Instance.CloseBanner();
            Frames(2);
            // The banner reload after a close waits about 40 s: at 39 s only the boot load exists,
            // and by 40.1 s there is a second one.
            Run(39);
            Assert.Equal(1, Loads("Banner"));
            Run(1.1f);
            Assert.Equal(2, Loads("Banner"));

            Channel().BannerListener.onEvent("Banner", "Error", ""); // the SDK reports a failed banner
            Frames();
            // After an error the reload comes about 1 s later: still 2 loads at 0.9 s, and 3 by
            // 1.1 s.
            Run(0.9f);
            Assert.Equal(2, Loads("Banner"));
            Run(0.2f);
            Assert.Equal(3, Loads("Banner"));
        }

        [Fact]
        public void StorePurchaseGrantsOnlyWhenPaid()
        {
            Boot();
            Click("GamesBoxHall/ButtonStore");
            Click("GamesBoxHall/StoreUI/PayList/ButtonPay2");
            Run(2);
            // The purchase is sent at once, but no coins are granted until the activity reports
            // the order paid.
            Assert.Equal("doPay(2.00, 金币获取, 1600金币)", Calls.Last(c => c.StartsWith("doPay")));
            Assert.Equal(0, PlayerPrefs.GetInt("Coin"));

            // Only the next pay succeeds, so this click grants 1600 coins where the first click
            // granted nothing.
            Sdk.Current.PayNextSucceeds();
            Click("GamesBoxHall/StoreUI/PayList/ButtonPay2");
            Run(2);
            Assert.Equal(1600, PlayerPrefs.GetInt("Coin"));
            Assert.Equal("1600", TextAt("GamesBoxHall/StoreUI/Head/ImageCoin/TextCoin"));
        }

        [Fact]
        public void UnconsumedOrdersAreGrantedAndTheHallShowsThePaidNotice()
        {
            // The order is left before boot, so the hall's start grants it and adds the paid
            // notice.
            Sdk.Current.LeaveUnconsumedOrder("2.00", "金币获取", "1600金币");
            Boot();
            Assert.Equal(1600, PlayerPrefs.GetInt("Coin"));
            Assert.Equal("1600", TextAt("GamesBoxHall/ImageCoin/TextCoin"));
            Assert.NotNull(GameObject.Find("GamesBoxHall/BelteLio_TipUI_pay(Clone)"));

            // HasBuySkin names the key a skin order unlocks; here the skin order is expected to
            // set KnifeUnlock_3 to 1.
            PlayerPrefs.SetString("HasBuySkin", "KnifeUnlock_3");
            Sdk.Current.LeaveUnconsumedOrder("1.00", "皮肤获取", "小刀皮肤2");
            Channel().GetOrderDetail();
            Frames(3);
            Assert.Equal(1, PlayerPrefs.GetInt("KnifeUnlock_3"));
            Sdk.Current.LeaveUnconsumedOrder("6.00", "去广告", "去广告");
            Channel().GetOrderDetail();
            Frames(3);
            Assert.Equal(1, PlayerPrefs.GetInt("PayForAds"));
            // Each granted order adds one paid notice under the hall, so three orders leave three
            // clones.
            Assert.Equal(3, GameObject.Find("GamesBoxHall").transform.Cast<Transform>().Count(c => c.name == "BelteLio_TipUI_pay(Clone)"));
            Assert.False(SELVADORAds.IsPayOffline);
        }

        [Fact]
        public void EachChannelPaysItsOwnLevelsAndItsAnswersReachTheCallbacks()
        {
            // Oppo, Vivo, Qihoo and Iapp write their prices without the decimal point ("200",
            // "600"); the other six channels use "2.00" and "6.00".
            var channels = new (BaseAds ads, string yuan2, string yuan6)[]
            {
                (new HuaweiAds(), "2.00", "6.00"), (new MeiZuAds(), "2.00", "6.00"), (new JinLiAds(), "2.00", "6.00"),
                (new BaiDuAds(), "2.00", "6.00"), (new Common1Ads(), "2.00", "6.00"), (new Common2Ads(), "2.00", "6.00"),
                (new OppoAds(), "200", "600"), (new VivoAds(), "200", "600"), (new QihooAds(), "200", "600"), (new IappAds(), "200", "600"),
            };
            foreach (var (ads, yuan2, yuan6) in channels)
            {
                var got = new List<string>();
                ads.CreatePay();
                // The success covers only the next pay, so PayLevel_1 succeeds and PayLevel_12
                // fails, giving "paid" then "failed" for each channel.
                Sdk.Current.PayNextSucceeds();
                ads.PayLevel_1(() => got.Add("paid"), () => got.Add("failed"));
                Frames();
                ads.PayLevel_12(() => got.Add("paid"), () => got.Add("failed"));
                Frames();
                // The two pay calls must be the last two calls recorded, in the order they were
                // made.
                Assert.Equal(new[] { $"doPay({yuan2}, 金币获取, 1600金币)", $"doPay({yuan6}, 去广告, 去广告)" }, Calls.Skip(Calls.Count - 2));
                Assert.Equal(new[] { "paid", "failed" }, got);
            }
        }

        [Fact]
        public void SdkControllerAnswersLoginsAndPopsTheSafeAd()
        {
            Boot();
            var sdk = SDKConroller.Instance;
            int logins = 0;
            sdk.Login(() => logins++);
            sdk.OnResponseClient("2");
            Assert.True(GameMgr.IsLoginSuccess);
            // One Login call plus the "2" answer is expected to run the login callback twice.
            Assert.Equal(2, logins);
            // The answer "3" clears the login flag and opens the tip with the login-failure text.
            sdk.OnResponseClient("3");
            Assert.False(GameMgr.IsLoginSuccess);
            Assert.True(UITip.Instance.isShowing);
            Assert.Equal("登陆失败", UITip.Instance.contentPane.GetChild("LabelTip").asTextField.text);

            sdk.RecordEventValue(default, new Dictionary<string, string> { { "level", "3" } });
            int rewarded = 0;
            // With true, a full video is shown, and its reward reaches the callback within two
            // frames.
            Assert.Equal("ShowFullVideo", ShowsSent(() => sdk.ShowPopupAdOrVideo(true, () => rewarded++)));
            Frames(2);
            Assert.Equal(1, rewarded);
            // With false, the popup is an interstitial instead.
            Assert.Equal("ShowInterstitial", ShowsSent(() => sdk.ShowPopupAdOrVideo(false)));
        }
    }
}
