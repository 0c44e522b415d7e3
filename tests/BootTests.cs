/*
 * Runs the program from its Launch scene against the local version-switch server and checks what
 * boot leaves behind: the manager components, the analytics key and first event, the pass flag,
 * the cached switch answer and the hall's coin label. The switch tests vary three things: the
 * server's answer, the value cached in PlayerPrefs and network reachability. They count
 * Server.Requests to tell whether boot asked the server at all. The last test enters through the
 * login scene and the wait scene instead, and checks that each of these other starts still lands
 * in the hall.
 */
using System.Linq;
using SeldeNex;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The start: Launch boots the managers, asks the version switch and goes to the hall; the other starts.</summary>
    public class BootTests : EngineTest
    {
        /// <summary>
        /// PlayerPrefs key under which the switch answer is cached after boot, so the tests can
        /// seed the cache before boot or inspect it afterwards.
        /// </summary>
        const string SwitchKey = "name=huanletiaoyitiao_pay&version=1.0&platform=huawei";

        [Fact]
        public void BootWithSwitchOneTurnsThePassOnAndKeepsTheAnswer()
        {
            SELVADORAds.SetPass(false);
            PlayerPrefs.SetInt("Coin", 77);
            // Server is static and its request list grows across tests, so each test compares
            // against its own starting count rather than against zero.
            int asked = Server.Requests.Count;
            BootToHall();

            var manager = GameMgr.Instance.gameObject;
            Assert.NotNull(manager.GetComponent<AppMgr>());
            Assert.NotNull(manager.GetComponent<SceneMgr>());
            Assert.NotNull(manager.GetComponent<ResMgr>());
            Assert.NotNull(manager.GetComponent<UIMgr>());
            Assert.NotNull(manager.GetComponent<SoundMgr>());
            Assert.Contains(EngineHost.RootObjects, r => r.GetComponent<EventMgr>() != null);
            Assert.Equal("YOUR_UMENG_APP_KEY", Umeng.Analytics.AppKey);
            Assert.Contains("selvador_", Umeng.Analytics.Events.First());
            // With no cached answer and a reachable network, boot sends exactly one request.
            Assert.Equal(asked + 1, Server.Requests.Count);
            Assert.True(SELVADORAds.IsPass);
            // The answer "1" is kept, which lets a later boot skip the request, as
            // CachedAnswerIsUsedWithoutAsking checks.
            Assert.Equal("1", PlayerPrefs.GetString(SwitchKey));
            Assert.Equal("77", TextAt("GamesBoxHall/ImageCoin/TextCoin"));
        }

        [Fact]
        public void SwitchZeroOrNoNetworkTurnsThePassOffAndIsAskedAgain()
        {
            // An answer of "0" turns the pass off and is not cached, so the next boot asks again.
            Server.SwitchValue = "0";
            SELVADORAds.SetPass(true);
            BootToHall();
            Assert.False(SELVADORAds.IsPass);
            Assert.False(PlayerPrefs.HasKey(SwitchKey));

            // A second boot in the same test needs a fresh engine, and the layouts must be
            // registered again after Reset, as the EngineTest constructor does.
            EngineHost.Reset();
            Host.Scenes.Layouts.RegisterAll();
            SELVADORAds.SetPass(true);
            EngineHost.Reachability = NetworkReachability.NotReachable;
            int asked = Server.Requests.Count;
            // The finally block restores reachability, so a failed boot assert does not leave
            // later tests offline.
            try { BootToHall(); }
            finally { EngineHost.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
            Assert.False(SELVADORAds.IsPass);
            // An offline boot sends no request at all and still leaves the pass off.
            Assert.Equal(asked, Server.Requests.Count);
        }

        [Fact]
        public void CachedAnswerIsUsedWithoutAsking()
        {
            // A cached "2" also turns the pass on: boot takes it without sending a request.
            PlayerPrefs.SetString(SwitchKey, "2");
            SELVADORAds.SetPass(false);
            int asked = Server.Requests.Count;
            BootToHall();
            Assert.Equal(asked, Server.Requests.Count);
            Assert.True(SELVADORAds.IsPass);
        }

        [Fact]
        public void OtherStartsReachTheHall()
        {
            BootToHall();
            // Perish gets a minimal login scene built by hand: a camera, a Login object whose
            // canvas holds two buttons, and a Home object with HomeBtn.
            EngineHost.RegisterScene("Perish", () =>
            {
                new GameObject("Camera").AddComponent<Camera>();
                var canvas = new GameObject("Canvas");
                canvas.transform.SetParent(new GameObject("Login").transform);
                foreach (var name in new[] { "ButtonLogin", "ButtonFaceBookLogin" })
                {
                    var button = new GameObject(name);
                    button.AddComponent<UnityEngine.UI.Button>();
                    button.transform.SetParent(canvas.transform);
                }
                canvas.transform.parent.gameObject.AddComponent<Login>();
                new GameObject("Home").AddComponent<HomeBtn>();
            });
            EngineHost.RegisterScene("GroupStarMain", () => new GameObject("Wait").AddComponent<GotoHall>());

            // Cleared first, so the true value checked below can only come from the login scene.
            GameMgr.IsLoginSuccess = false;
            SceneMgr.Instance.LoadSceneAsync(E_SceneType.Perish);
            Assert.True(RunUntil(() => GameObject.Find("Login") != null));
            Frames(2);
            Assert.True(GameMgr.IsLoginSuccess);
            // Within two frames the login scene recolours its camera to this grey.
            Assert.Equal(new Color(0.2117647f, 0.2117647f, 0.2117647f, 1f), GameObject.Find("Camera").GetComponent<Camera>().backgroundColor);
            GameObject.Find("Home").GetComponent<HomeBtn>().OnBtnHomeClick();
            Assert.True(RunUntil(() => GameObject.Find("GamesBoxHall") != null));

            SceneMgr.Instance.LoadSceneAsync(E_SceneType.GroupStarMain);
            Assert.True(RunUntil(() => GameObject.Find("Wait") != null));
            // GotoHall waits between 2.5 and 4 seconds: the hall is absent after 2.5 s and present
            // after 4 s in total.
            Run(2.5f);
            Assert.Null(GameObject.Find("GamesBoxHall"));
            Run(1.5f);
            Assert.NotNull(GameObject.Find("GamesBoxHall"));
        }
    }
}
