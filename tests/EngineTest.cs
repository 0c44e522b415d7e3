/*
 * Base class for every test class. One shared VersionSwitchServer is started when the class is
 * first used and its URL is put in VERSION_SWITCH_URL; each test's constructor then resets the
 * engine, restores the program's static fields and registers the scene layouts. The protected
 * helpers step frames or game time, wait for a condition in real time, boot to the hall, click by
 * path, and read objects, buttons, texts and log lines. Parallel runs are disabled because the
 * engine, PlayerPrefs and these statics are shared by the whole process.
 */
using System;
using System.Linq;
using System.Reflection;
using Host;
using Host.Scenes;
using UnityEngine;
using UnityEngine.SceneManagement;
using VersionServer;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Each test starts from a reset engine and empty PlayerPrefs, with the scene layouts registered.</summary>
    public abstract class EngineTest
    {
        /// <summary>
        /// Static, so one server serves every test; tests that change SwitchValue rely on the
        /// constructor setting it back.
        /// </summary>
        protected static readonly VersionSwitchServer Server = StartServer();

        static VersionSwitchServer StartServer()
        {
            var server = new VersionSwitchServer("1");
            // Exported before any test can boot the program.
            Environment.SetEnvironmentVariable("VERSION_SWITCH_URL", server.Url);
            return server;
        }

        protected EngineTest()
        {
            // Puts back the default answer that
            // SwitchZeroOrNoNetworkTurnsThePassOffAndIsAskedAgain changes.
            Server.SwitchValue = "1";
            EngineHost.Reset();
            ResetProgramStatics();
            Layouts.RegisterAll();
        }

        /// <summary>
        /// UIHall.IsFirstPanel is private and static, so it is read and written by reflection.
        /// </summary>
        static readonly FieldInfo IsFirstPanelField = typeof(MiniGamesHall.UIHall).GetField("IsFirstPanel", BindingFlags.NonPublic | BindingFlags.Static);
        /// <summary>
        /// Captured once, during the static initialisation of EngineTest, so each test can restore
        /// the value it had before any test showed the hall.
        /// </summary>
        static readonly object IsFirstPanelAtStart = IsFirstPanelField.GetValue(null);

        /// <summary>The program's statics that the scripts read, as a fresh process has them (they outlive EngineHost.Reset).</summary>
        static void ResetProgramStatics()
        {
            // Drops listeners left over from earlier tests, so a trigger reaches only the current
            // test's listeners.
            EventDispatcher.Cleanup();
            GameMgr.isHaveAds = GameMgr.isLookAds = false;
            SELVADORAds.Init(false, false);
            SELVADORAds.SetPass(false); SELVADORAds.SetPayAds(false); SELVADORAds.SetNative(false); SELVADORAds.SetPayOffline(false);
            SELVADORAds.Reset();
            SELVADORAds.ads = null;
            ForgetDates();
            IsFirstPanelField.SetValue(null, IsFirstPanelAtStart);
            // reliveTime starts at 1; the other relive flags and counters start at false, zero or
            // null.
            ReliveData.reliveTime = 1;
            ReliveData.isRelive = ReliveData.isLogin = ReliveData.isBallTQWZRelive = ReliveData.isGame2048Relive = ReliveData.isGameSnakeRelive = false;
            ReliveData.game2048Score = 0;
            ReliveData.lookAdCount = ReliveData.shareCount = ReliveData.isLoginDaily = 0;
            ReliveData.playerName = null;
            Tools.isDebug = false;
            Tools.Msg.Clear();
        }

        /// <summary>DateInfo caches the dates it read: a new process reads them from PlayerPrefs again.</summary>
        protected static void ForgetDates() => typeof(DateInfo).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

        protected static void Frames(int count = 1)
        {
            for (int i = 0; i < count; i++) EngineHost.Step();
        }

        protected static void Run(float seconds) => EngineHost.Run(seconds);

        /// <summary>Steps frames until the condition holds (real HTTP answers may take a moment); false after maxSeconds of real time.</summary>
        protected static bool RunUntil(Func<bool> condition, float maxSeconds = 10f)
        {
            // Real time bounds the wait, not game time. Each step is followed by a 1 ms sleep, so
            // that an HTTP answer arriving outside the frame loop can land.
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds > maxSeconds) return false;
                EngineHost.Step();
                System.Threading.Thread.Sleep(1);
            }
            return true;
        }

        /// <summary>Boots the program from its first scene and runs until the hall is up.</summary>
        protected static void BootToHall()
        {
            Load("Launch");
            // Waits for both the Hall scene name and the GamesBoxHall object; the extra half
            // second of game time lets the hall's start-up run before the test looks.
            Xunit.Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Hall" && GameObject.Find("GamesBoxHall") != null), "boot reaches the hall");
            Run(0.5f);
        }

        protected static void Load(string scene)
        {
            SceneManager.LoadScene(scene);
            // One frame lets the new scene's objects start before the caller searches for them.
            Frames();
        }

        protected static void Click(string path) => Xunit.Assert.True(Commands.Click(path), "click " + path);

        protected static bool Shown(string path) => GameObject.Find(path) != null;

        protected static UnityEngine.UI.Button ButtonAt(string path) => GameObject.Find(path).GetComponent<UnityEngine.UI.Button>();

        protected static string TextAt(string path) => GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;

        protected static bool Logged(string part) => EngineHost.Log.Any(l => l.Contains(part));

        /// <summary>
        /// Error lines are told apart from other log lines by their "Error" prefix.
        /// </summary>
        protected static string[] Errors() => EngineHost.Log.Where(l => l.StartsWith("Error")).ToArray();
    }
}
