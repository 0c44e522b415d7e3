using UnityEngine;
using Xunit;
using Jump = MiniGamesJump.GameMgr;

namespace Tests
{
    /// <summary>The jump game ("JumpNew"), entered from the hall after booting Launch.</summary>
    public class JumpTests : EngineTest
    {
        const string Panel = "Canvas/UIPlayAgain/";
        const string Tip = "Canvas/TipUI/Panel/";
        static Transform PlayerRoot => GameObject.Find("PlayerRoot").transform;

        /// <summary>Boots Launch with that balance saved and the build's ads switch, waits for the hall, enters the game from its button.</summary>
        static void EnterJump(int coins = 0, bool haveAds = false)
        {
            PlayerPrefs.SetInt("Coin", coins);
            GameMgr.isHaveAds = haveAds;
            BootToHall();
            Click("GamesBoxHall/Scroll View/Viewport/Content/AreaOne/ButtonJump");
            for (int i = 0; i < 100 && Jump.Instance == null; i++) Frames();
            Frames(); // Start: the drop-in begins
        }

        /// <summary>A finger held that long at the screen centre, then a second for the jump and landing.</summary>
        static void Press(float seconds)
        {
            EngineHost.TouchDown(new Vector2(Screen.width / 2f, Screen.height / 2f));
            Run(seconds);
            EngineHost.TouchUp();
            Frames();
            Run(1);
        }

        /// <summary>How far ahead that point is along the jump direction.</summary>
        static float Ahead(Vector3 point)
        {
            Vector3 d = point - PlayerRoot.position;
            return Jump.Instance.IsXDirection ? d.x : d.z;
        }

        static float Ahead() => Ahead(Jump.Instance.NextStagePos);

        // Halfway between the stages' centres (at least 0.95 apart): on neither.
        static void Fall() => Press(Ahead((Jump.Instance.NextStagePos + Jump.Instance.CurrentStage.transform.position) / 2));


        static bool Interactable(string path) => ButtonAt(path).interactable;

        [Fact]
        public void InputWaitsForTheDropInAndCentreHitsRaiseTheReward()
        {
            EnterJump();
            Assert.Equal(5f, PlayerRoot.localPosition.y);
            EngineHost.TouchDown(new Vector2(Screen.width / 2f, Screen.height / 2f));
            Run(0.5f);
            EngineHost.TouchUp();
            Run(0.5f); // 1 s into the 1.1 s drop-in: the press was no jump
            Assert.False(Jump.Instance.EnableInput);
            Assert.NotEqual(0.66f, PlayerRoot.localPosition.y, 3);
            Run(0.2f);
            Assert.True(Jump.Instance.EnableInput);
            Assert.Equal(new Vector3(0, 0.66f, 0), PlayerRoot.localPosition);
            Assert.Equal("0", TextAt("Canvas/LabelTotalScore"));

            Press(1.7f); // the second stage's centre, 1.7 ahead
            Assert.Equal("2", TextAt("Canvas/LabelTotalScore"));
            Assert.Equal("+2", TextAt("Canvas/LabelScore"));
            Press(Ahead()); // centre again: the reward grows by 2
            Assert.Equal("6", TextAt("Canvas/LabelTotalScore"));
            Press(Ahead() - 0.2f); // on the stage, off its centre: back to 1
            Assert.Equal("7", TextAt("Canvas/LabelTotalScore"));
            Assert.Equal("+1", TextAt("Canvas/LabelScore"));
        }

        [Fact]
        public void AFallEndsTheRoundWithTheScoreAndTheBestIsKept()
        {
            EnterJump(coins: 20);
            Run(1.5f);
            Press(1.4f); // on the second stage, 0.3 short of its centre
            Assert.Equal("1", TextAt("Canvas/LabelTotalScore"));
            Press(0.2f); // still on the same stage: no score, play goes on
            Assert.Equal("1", TextAt("Canvas/LabelTotalScore"));
            Assert.False(Jump.Instance.IsGameOver);
            Fall();
            Assert.True(Jump.Instance.IsGameOver);
            Assert.False(Shown("Canvas/LabelTotalScore"));
            Assert.Equal("1", TextAt(Panel + "TextScore"));
            Assert.True(Shown(Panel + "GoHighScore"));
            Assert.Equal(1, PlayerPrefs.GetInt("JumpBestScore"));

            // The coins go while the coin tip is open: confirming re-checks them.
            Click(Panel + "ButtonRelive");
            Assert.Equal("是否花费20(20)金币进行复活", TextAt(Tip + "TextContent"));
            CoinSystem.instance.SubCoin(5);
            Click(Tip + "ButtonPositive");
            Assert.Equal("金币不足", TextAt(Tip + "TextContent"));
            Assert.Equal(15, PlayerPrefs.GetInt("Coin"));
            Assert.True(Jump.Instance.IsGameOver);
            Click(Tip + "ButtonConfirm");

            Click(Panel + "ButtonPlayAgain");
            Assert.Equal("0", TextAt("Canvas/LabelTotalScore"));
            Assert.Equal(new Vector3(1.7f, 0, 0), Jump.Instance.NextStagePos);
            Run(1.5f);
            Press(0.9f); // between the first two stages
            Assert.Equal("0", TextAt(Panel + "TextScore"));
            Assert.True(Shown(Panel + "GoScoreCurrent"));
            Assert.False(Shown(Panel + "GoHighScore"));
            Assert.Contains("1", TextAt(Panel + "TextHighScore"));
            Assert.Equal(1, PlayerPrefs.GetInt("JumpBestScore"));
            Click(Panel + "ButtonHome");
            Run(1);
            Assert.Equal("Hall", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void RevivesOnceAfterAVideoThenWithCoinsWhileTheyLast()
        {
            EnterJump(coins: 30, haveAds: true); // GameMgr.isHaveAds is off in the code, which closes every video gate
            Run(1.5f);
            Press(1.4f);
            Vector3 stood = MiniGamesJump.JumpPlayer.beforePos;
            Assert.Equal(1.4f, stood.x, 2);
            Fall();
            Assert.Contains("ShowInterstitial", AdsSdk.Activity.Current.Calls);

            Assert.Equal("看广告复活", TextAt(Panel + "ButtonFreeRevive/TextContent"));
            Click(Panel + "ButtonFreeRevive"); // the video plays; its end revives
            Assert.Contains("ShowFullVideo", AdsSdk.Activity.Current.Calls);
            Assert.Equal(new Vector3(stood.x, 5, stood.z), PlayerRoot.localPosition);
            Assert.False(Shown(Panel));
            Run(1.5f);
            Assert.Equal(0.66f, PlayerRoot.localPosition.y, 3);
            Press(Ahead() - 0.2f); // play goes on from the kept score
            Assert.Equal("2", TextAt("Canvas/LabelTotalScore"));

            stood = MiniGamesJump.JumpPlayer.beforePos;
            Fall();
            Assert.False(Interactable(Panel + "ButtonFreeRevive")); // once
            Assert.Equal("是否花费20金币进行复活", TextAt(Panel + "ButtonRelive/TextContent"));
            Assert.Equal("30", TextAt(Panel + "ButtonRelive/TextCoins"));
            Click(Panel + "ButtonRelive");
            Assert.Equal("是否花费20(30)金币进行复活", TextAt(Tip + "TextContent"));
            Click(Tip + "ButtonPositive");
            Assert.Equal(10, PlayerPrefs.GetInt("Coin"));
            Assert.Equal(2, ReliveData.reliveTime);
            Assert.False(Shown("Canvas/TipUI"));
            Assert.Equal(new Vector3(stood.x, 5, stood.z), PlayerRoot.localPosition);
            Run(1.5f);
            Press(Ahead() - 0.2f);
            Assert.Equal("3", TextAt("Canvas/LabelTotalScore"));

            Fall(); // the price is now 40: too few coins greys the button
            Assert.Equal("是否花费40金币进行复活", TextAt(Panel + "ButtonRelive/TextContent"));
            Assert.False(Interactable(Panel + "ButtonRelive"));
            Click(Panel + "ButtonPlayAgain"); // a new round offers the video revive again at the first price
            Run(1.5f);
            Press(0.9f);
            Assert.True(Interactable(Panel + "ButtonFreeRevive"));
            Assert.Equal("是否花费20金币进行复活", TextAt(Panel + "ButtonRelive/TextContent"));
        }
    }
}
