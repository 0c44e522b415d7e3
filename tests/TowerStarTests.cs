/*
 * Tests the Tower game's levels of challenges and the Star game's FairyGUI windows. The Tower test
 * plays whole rounds through Round, each starting, dropping, ending and readying the game, and
 * watches the current challenge's id and progress and the static level-up event. The Star tests
 * enter from the hall, click FairyGUI objects by "fgui:" paths, and find the open windows by type
 * among GRoot's children.
 */
using System.Linq;
using FairyGUI;
using I2.Loc;
using MiniGames.Tower;
using MiniGamesStar;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The Tower game's levels and challenges; the Star game's FairyGUI windows.</summary>
    public class TowerStarTests : EngineTest
    {
        /// <summary>One round: scores drops, the first `perfect` of them dead centre, then game over and ready again.</summary>
        static void Round(int scores, int perfect = 0)
        {
            var game = GameManager.Instance;
            game.StartGame();
            // An offset of 0 is a dead-centre drop and 0.5 an off-centre one; a perfect count at
            // or above scores makes every drop perfect.
            for (int i = 0; i < scores; i++) game.Drop(i < perfect ? 0f : 0.5f);
            game.GameOver();
            // GameReady after GameOver leaves the game ready for the next Round's StartGame.
            game.GameReady();
        }

        [Fact]
        public void TowerChallengesCompleteInOrderPerGameGoalsResetAndTheLevelAdvances()
        {
            // English, so the challenge description can be compared with English text.
            LocalizationManager.CurrentLanguage = "English";
            Load("Tower");
            var levels = LevelManager.Instance;
            int levelUps = 0;
            // The handler is kept in a local so that finally can remove it from the static event,
            // which would otherwise outlive the test.
            LevelManager.Event up = () => levelUps++;
            LevelManager.onLevelUpEvent += up;
            try
            {
                int Current() => levels.getCurrentChallenge().id;
                Assert.Equal("Total builds", levels.getCurrentLevel().getChallenge(0).description);
                Round(10, perfect: 10);           // 10 builds; the perfect ones don't count for a later goal
                Assert.Equal(1, Current());
                // The new challenge starts at 0, so the round that finished the previous one added
                // nothing to it.
                Assert.Equal(0, levels.getCurrentChallenge().achievedValue);
                Round(5, perfect: 5);             // 5 perfect builds
                Assert.Equal(2, Current());
                Round(4); Round(3); Round(4);     // 4 builds in each of 3 games: the 3-build game doesn't count
                Assert.Equal(2, Current());
                Round(4);
                Assert.Equal(3, Current());
                Round(4);                         // 5 builds in one game: 4 are cleared at game over
                Assert.Equal(3, Current());
                Assert.Equal(0, levels.getCurrentChallenge().achievedValue);
                Round(5);
                Assert.Equal(4, Current());
                Assert.Equal(0, levelUps);
                Round(3, perfect: 3);             // 3 perfect builds in one game
                // Finishing the last challenge raises the level once, to index 1, and starts again
                // at challenge 0.
                Assert.Equal(1, levelUps);
                Assert.Equal(1, levels.getCurrentLevel().index);
                Assert.Equal(0, Current());
                // Level 1's targets, one for each challenge.
                Assert.Equal(new[] { 20, 10, 8, 10, 6 }, levels.getCurrentLevel().challenges.Select(c => c.target));
            }
            finally { LevelManager.onLevelUpEvent -= up; }
        }

        /// <summary>
        /// Scans GRoot's direct children for the first window of type T; null means no such window
        /// is shown.
        /// </summary>
        static T Window<T>() where T : Window =>
            Enumerable.Range(0, GRoot.inst.numChildren).Select(GRoot.inst.GetChildAt).OfType<T>().FirstOrDefault();

        const string HallStar = "GamesBoxHall/Scroll View/Viewport/Content/AreaOne/ButtonStar";

        /// <summary>Boots to the hall and enters Star from its button (the hall preloads the Star windows).</summary>
        static void EnterStar()
        {
            BootToHall();
            Click(HallStar);
            // Half a second for Star's main window to open.
            Run(0.5f);
        }

        [Fact]
        public void StarSettingSwitchesSoundAndTouchModeAndGoesBackToTheMenuAfterItsHideAnimation()
        {
            EnterStar();
            Assert.NotNull(Window<UIMain>());
            Click("fgui:UIMain/BtnStart");
            Assert.Null(Window<UIMain>());
            Assert.NotNull(GameObject.Find("ModuleStar/StarRoot"));
            Click("fgui:UIGame/BtnSetting");
            var setting = Window<UISetting>().contentPane;
            var mask = UIGame.Instance.contentPane.GetChild("BgMask");
            // The setting window opens scaled down and reaches full size within half a second;
            // meanwhile the match is paused and the mask is shown.
            Assert.True(setting.scaleX < 1);
            Run(0.5f);
            Assert.Equal((1f, 1f), (setting.scaleX, setting.scaleY));
            Assert.True(MatchMgr.IsPauseMatch);
            Assert.True(mask.visible);
            Assert.Equal("主界面", setting.GetChild("BtnMainMenu").asButton.title);

            var page = setting.GetChild("BtnSound").asButton.GetController("c1");
            Assert.Equal("open", page.selectedPage);
            Click("fgui:UISetting/BtnSound");
            // Sound off switches the page to close, saves 0 and mutes GRoot's volume; turning it
            // on again saves 1.
            Assert.Equal(("close", 0, 0f), (page.selectedPage, PlayerPrefs.GetInt("Sound"), GRoot.inst.soundVolume));
            Click("fgui:UISetting/BtnSound");
            Assert.Equal(("open", 1), (page.selectedPage, PlayerPrefs.GetInt("Sound")));

            Click("fgui:UISetting/BtnClickModeTwo");
            Assert.True(ModuleStar.Instance.IsTouchTwiceMode);
            // The two touch modes are selected exclusively, and picking mode one again saves 0.
            Assert.Equal((false, true), (setting.GetChild("BtnClickModeOne").asButton.selected, setting.GetChild("BtnClickModeTwo").asButton.selected));
            Click("fgui:UISetting/BtnClickModeOne");
            Assert.Equal(0, PlayerPrefs.GetInt("StarTouchTwiceMode"));

            Click("fgui:UISetting/BtnMainMenu");
            Assert.NotNull(Window<UISetting>());  // hidden only when its animation ends
            // After 0.3 seconds the animation has ended: the setting and game windows are gone,
            // the menu is shown and the star root is removed, though the module still has a game.
            Run(0.3f);
            Assert.Null(Window<UISetting>());
            Assert.Null(Window<UIGame>());
            Assert.NotNull(Window<UIMain>());
            Assert.Null(GameObject.Find("ModuleStar/StarRoot"));
            Assert.True(ModuleStar.Instance.HasGame);
            Assert.False(MatchMgr.IsPauseMatch);
            Assert.False(mask.visible);
        }

        [Fact]
        public void StarWindowsAreDisposedOnLeavingAndPreloadedAgainOnReturn()
        {
            EnterStar();
            // Going back to the hall disposes the windows, so showing Star_Main there logs a
            // not-preloaded error that names it.
            Click("fgui:UIMain/BtnBack");
            Run(1f);
            Assert.NotNull(GameObject.Find("GamesBoxHall"));
            UIMgr.Instance.ShowUI(E_UIType.Star_Main);
            Assert.Contains(Errors(), l => l.Contains("UI没有预加载") && l.Contains("Star_Main"));

            UITip.Instance.ShowTip("tip");
            Assert.Equal("tip", Window<UITip>().contentPane.GetChild("LabelTip").asTextField.text);
            // The tip also works in the hall and is gone after 1.6 seconds.
            Run(1.6f);
            Assert.Null(Window<UITip>());

            // Re-entering Star preloads its windows again: the menu opens and no UIMgr or FairyGUI
            // errors are logged.
            Click(HallStar);
            Run(0.5f);
            Assert.NotNull(Window<UIMain>());
            Assert.DoesNotContain(Errors(), l => l.Contains("at UIMgr") || l.Contains("FairyGUI"));
        }
    }
}
