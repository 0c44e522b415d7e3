/*
 * Drives the built game from its hall. Each test uses Enter to save a coin balance and the ads
 * switch before booting, closes the sign-in and opens one mini-game. It then plays through the
 * engine host and asserts on UI text, button state, saved prefs and the ads SDK's recorded calls.
 * The tests cover the paid revive's price and its balance checks, the video-backed free revive and
 * its timeout, and PuzzleBall's level unlocks and hint.
 */
using System.Linq;
using MiniGames.PuzzleBall;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>The games' paid and free revive buttons, the PuzzleBall hint and level unlocks, entered from the hall.</summary>
    public class ReviveTests : EngineTest
    {
        /// <summary>
        /// Scene-path prefixes for the game-over revive panel and for the confirm tip that its
        /// buttons open; child names are appended to them.
        /// </summary>
        const string Panel = "Canvas/UIPlayAgainPanel/";
        const string Tip = "Canvas/TipUI/Panel/";

        /// <summary>Boots "Launch" with that balance saved and the build's ads switch, then enters a game from its hall button.</summary>
        static void Enter(string hallButton, int coins, bool haveAds = false)
        {
            // Set before BootToHall so the booted game starts from this balance; the asserts later
            // read the same "Coin" pref back.
            PlayerPrefs.SetInt("Coin", coins);
            // Also set before the boot; with false no video ever loads, which the timeout test
            // relies on.
            GameMgr.isHaveAds = haveAds;
            BootToHall();
            Click("GamesBoxHall/SignUI/Panel/ButtonClose"); // the day's sign-in pops up first
            Click("GamesBoxHall/Scroll View/Viewport/Content/" + hallButton);
            // One second lets the game's scene load before the caller touches its managers.
            Run(1);
        }

        [Fact]
        public void PaidReviveTakesThePriceDoublesItAndRefusesAShortBalance()
        {
            // 70 coins covers the first revive at 20 and leaves 50, which is later cut to 30,
            // below the doubled price of 40.
            Enter("AreaTwo/ButtonTower", 70);
            var tower = MiniGames.Tower.GameManager.Instance;
            tower.StartGame();
            tower.GameOver();
            Assert.Equal("是否花费20金币进行复活", TextAt(Panel + "ButtonRelive/TextContent"));
            Click(Panel + "ButtonRelive");
            // The tip repeats the price and adds the current balance, 70, in parentheses.
            Assert.Equal("是否花费20(70)金币进行复活", TextAt(Tip + "TextContent"));
            Click(Tip + "ButtonPositive");
            // 70 − 20 = 50 is saved, the round goes on and the panel is destroyed.
            Assert.Equal(50, PlayerPrefs.GetInt("Coin"));
            Assert.True(tower.IsPlaying);
            Assert.Null(GameObject.Find("Canvas/UIPlayAgainPanel"));

            tower.GameOver();
            BelteLio.Ads.AdsManager.Instance.LoadVideo(); // a video loads only now: the free revive stays off after a revive
            Frames();
            Assert.False(ButtonAt(Panel + "ButtonFreeRevive").interactable);
            // After one paid revive in the round the price has doubled from 20 to 40.
            Assert.Equal("是否花费40金币进行复活", TextAt(Panel + "ButtonRelive/TextContent"));
            Click(Panel + "ButtonRelive");
            CoinEntity.Instance.coin = 30; // the balance drops while the tip is open: checked again on confirm
            Click(Tip + "ButtonPositive");
            // The confirm finds 30 < 40, so the tip switches to its short-balance text and no
            // coins are taken.
            Assert.Equal("金币不足", TextAt(Tip + "TextContent"));
            Assert.Equal(30, CoinEntity.Instance.coin);
            Assert.Equal(2, ReliveData.reliveTime);
            // Confirming the short-balance tip closes it and leaves the round over.
            Click(Tip + "ButtonConfirm");
            Assert.Null(GameObject.Find("Canvas/TipUI"));
            Assert.False(tower.IsPlaying);

            tower.GameReady(); // a new round; shown again with 30 < 40 the button is greyed
            tower.StartGame();
            tower.GameOver();
            Assert.False(ButtonAt(Panel + "ButtonRelive").interactable);
            // With the button greyed, its coin label shows the current balance of 30.
            Assert.Equal("30", TextAt(Panel + "ButtonRelive/TextCoins"));
        }

        [Fact]
        public void PaidReviveIn2048ReloadsTheSceneGoingOnFromTheScoreWithoutAFreeRevive()
        {
            // 100 coins and ads on; the revive reloads 2048's scene, so the score has to survive
            // that reload.
            Enter("AreaOne/Button2048", 100, haveAds: true);
            BelteLio.Ads.AdsManager.Instance.ShowFullVideo(null); // the full video was watched: the panel asks for another
            // Counts LoadFullVideo calls first, so the assert below sees exactly one more, made by
            // the game over.
            int loads = AdsSdk.Activity.Current.Calls.Count(c => c == "LoadFullVideo");
            GameMgr2048.instance.AddScore(128);
            GameMgr2048.instance.GameOver();
            Assert.Equal(loads + 1, AdsSdk.Activity.Current.Calls.Count(c => c == "LoadFullVideo"));
            Click(Panel + "ButtonRelive");
            Click(Tip + "ButtonPositive");
            // One second for the scene reload that the confirm starts.
            Run(1);
            // 100 − 20 = 80 is saved, and the score of 128 is kept both in totalScore and on the
            // score text after the reload.
            Assert.Equal(80, PlayerPrefs.GetInt("Coin"));
            Assert.Equal(128f, GameMgr2048.instance.totalScore);
            Assert.Equal("128", TextAt("Canvas/TextScore"));
            GameMgr2048.instance.AddScore(4);
            GameMgr2048.instance.GameOver();
            // Even across the reload, the paid revive still turns the free revive off, and the
            // next price is 40.
            Assert.False(ButtonAt(Panel + "ButtonFreeRevive").interactable);
            Assert.Equal("是否花费40金币进行复活", TextAt(Panel + "ButtonRelive/TextContent"));
        }

        [Fact]
        public void FreeReviveWithoutAVideoGivesUpAfterFortySeconds()
        {
            Enter("AreaTwo/ButtonTower", 0); // the build's ads switch off: no video ever loads
            MiniGames.Tower.GameManager.Instance.GameOver();
            // At 39 seconds the spinner is still waiting for a video.
            Run(39);
            Assert.NotNull(GameObject.Find(Panel + "ButtonFreeRevive/ImageLoadAd/ImageLoading"));
            // By 40.5 seconds the wait has given up: the text reports no video, the button is
            // disabled and the spinner is gone.
            Run(1.5f);
            Assert.Equal("无可用视频", TextAt(Panel + "ButtonFreeRevive/TextContent"));
            Assert.False(ButtonAt(Panel + "ButtonFreeRevive").interactable);
            Assert.Null(GameObject.Find(Panel + "ButtonFreeRevive/ImageLoadAd/ImageLoading"));
        }

        [Fact]
        public void FreeReviveAfterAVideoGoesOnInvincibleOnceOnly()
        {
            // Ads on with 0 coins, so only the free revive can continue the round.
            Enter("AreaOne/ButtonSnake", 0, haveAds: true);
            Click("Canvas/StartPanel/ButtonStart");
            var snake = MiniGames.Snake2.GameController.Instance;
            // One point before dying, so a score of 1 after the revive shows the round went on
            // rather than restarting.
            snake.AddScore();
            // Death comes through the physics message the player handles, with a hazard collider.
            GameObject.Find("Player").SendMessage("OnTriggerEnter2D", Hazard("Cube"));
            Frames();
            Assert.Equal("看广告复活", TextAt(Panel + "ButtonFreeRevive/TextContent"));
            Click(Panel + "ButtonFreeRevive");
            // The free revive shows the full video through the SDK; two frames pass before the
            // round is checked.
            Assert.Contains("ShowFullVideo", AdsSdk.Activity.Current.Calls);
            Frames(2);
            Assert.True(snake.IsPlaying && snake.IsInvincible);
            Assert.Null(GameObject.Find("Canvas/UIPlayAgainPanel"));
            Assert.Equal("1", TextAt("Canvas/ScoreText"));
            GameObject.Find("Player").SendMessage("OnTriggerEnter2D", Hazard("Cube")); // invincible: scores
            Assert.Equal("2", TextAt("Canvas/ScoreText"));

            // After three seconds a hit ends the round again.
            Run(3);
            GameObject.Find("Player").SendMessage("OnTriggerEnter2D", Hazard("Cube"));
            Run(1); // the video has loaded again
            // A video is loaded, yet the free revive is disabled and shows no loading image,
            // because it was used once.
            Assert.False(ButtonAt(Panel + "ButtonFreeRevive").interactable);
            Assert.Null(GameObject.Find(Panel + "ButtonFreeRevive/ImageLoadAd"));

            EngineHost.PressKey(KeyCode.Escape); // back to the hall, then Tower: its free revive too is used once
            Run(1);
            Click("GamesBoxHall/Scroll View/Viewport/Content/AreaTwo/ButtonTower");
            Run(1);
            var tower = MiniGames.Tower.GameManager.Instance;
            tower.GameOver();
            Frames();
            // Tower's free revive resumes its round once; after that round's next game over the
            // button is off.
            Click(Panel + "ButtonFreeRevive");
            Frames(2);
            Assert.True(tower.IsPlaying);
            Run(1);
            tower.GameOver();
            Run(1);
            Assert.False(ButtonAt(Panel + "ButtonFreeRevive").interactable);
        }

        /// <summary>A falling hazard of that tag, as the controller spawns them.</summary>
        static Collider2D Hazard(string tag) =>
            GameObject.FindGameObjectsWithTag(tag).FirstOrDefault()?.GetComponent<Collider2D>()
            ?? UnityEngine.Object.Instantiate(MiniGames.Snake2.GameController.Instance.hazards.First(h => h.tag == tag)).GetComponent<Collider2D>();

        [Fact]
        public void LevelsUnlockForCoinsOrAVideoAndTheHintShowsAfterAVideo()
        {
            // 100 coins: level 20's coin unlock costs 40 and leaves 60.
            Enter("AreaOne/ButtonPuzzleBall", 100, haveAds: true);
            Click("Canvas/Levels/Level20");
            const string Unlock = "Canvas/UnlockLevelUI/";
            Assert.Equal("是否花费40金币解锁该游戏", TextAt(Unlock + "ImageCoinBg/ButtonCoinUnlock/TextCoinContent"));
            Click(Unlock + "ImageCoinBg/ButtonCoinUnlock");
            Assert.Equal("新解锁成功", TextAt(Tip + "TextContent"));
            Assert.Equal(60, PlayerPrefs.GetInt("Coin"));
            // The unlocked level is saved as 20, and confirming the tip opens the game scene.
            Assert.Equal(20, PlayerPrefs.GetInt("PuzzleBallLevel"));
            Click(Tip + "ButtonConfirm");
            Run(1);
            Assert.Equal("PuzzleBall_Main", SceneManager.GetActiveScene().name);

            EngineHost.PressKey(KeyCode.Escape); // back to the level list
            Run(1);
            Click("Canvas/Levels/Level25");
            Frames();
            // Level 25 is unlocked by a video instead: the saved level becomes 25 and the balance
            // stays at 60.
            Click(Unlock + "ImageVideoBg/ButtonVideoUnlock");
            Frames(2);
            Assert.Equal(25, PlayerPrefs.GetInt("PuzzleBallLevel"));
            Assert.Equal(60, PlayerPrefs.GetInt("Coin"));
            Click(Tip + "ButtonConfirm");
            Run(1);
            // After the confirm, level 25 is the current level in the game scene.
            Assert.Equal(25, Prefs.currentLevel);
            Assert.Equal("PuzzleBall_Main", SceneManager.GetActiveScene().name);

            Assert.Null(GameObject.Find("Board/Hint"));
            // The hint appears on the board after the hint button is clicked and is gone again 3.1
            // seconds later.
            Click("Canvas/ButtonGetHint");
            Frames(2);
            Assert.NotNull(GameObject.Find("Board/Hint"));
            Run(3.1f);
            Assert.Null(GameObject.Find("Board/Hint"));

            BelteLio.Ads.AdsManager.Instance.ShowInterstitial(null); // the interstitial was just used: only the videos are ready
            GameObject.Find("Canvas").transform.Find("UIPlayerAgainPanel").gameObject.SetActive(true); // as a level's fail shows it
            Frames();
            Assert.Null(GameObject.Find("Canvas/UIPlayerAgainPanel/ButtonFreeRevive/ImageLoadAd")); // a video is ready: no more waiting
        }
    }
}
