// Scenes of the games whose revive, hint and level-unlock buttons are in src/: Game2048,
// BallTQWZ, BallWELVELIA, Snake, Tower, PuzzleBall_SelectLevel and PuzzleBall_Main. Each holds the game's
// manager, its game-over (play-again) panel with the buttons, and the TipUI dialog the buttons open.
// A free-revive button's spinner (ImageLoading) sits in its ad badge (ImageLoadAd): hiding the badge stops
// the button's polling for a video.
using AppAdvisory.BallX;
using MiniGames.PuzzleBall;
using MiniGames.Snake2;
using MiniGames.Tower;
using MiniGamesBall;
using UnityEngine;
using UnityEngine.UI;
using static Host.Scenes.Layout;

namespace Host.Scenes
{
    public static class ReviveScenes
    {
        public static void Register()
        {
            EngineHost.RegisterScene(E_SceneType.Game2048.ToString(), Game2048);
            EngineHost.RegisterScene(E_SceneType.BallTQWZ.ToString(), BallTQWZ);
            EngineHost.RegisterScene(E_SceneType.BallWELVELIA.ToString(), BallWELVELIA);
            EngineHost.RegisterScene(E_SceneType.Snake.ToString(), Snake);
            EngineHost.RegisterScene(E_SceneType.Tower.ToString(), Tower);
            EngineHost.RegisterScene(E_SceneType.PuzzleBall_SelectLevel.ToString(), PuzzleBallSelectLevel);
            EngineHost.RegisterScene(E_SceneType.PuzzleBall_Main.ToString(), PuzzleBallMain);
        }

        // The managers go on first: their Awake hides the panel and the tip before the buttons wake,
        // so a button wakes (and checks the coins) when its panel first shows.
        static void Game2048()
        {
            // The manager goes on before the canvas, but its links are filled in afterwards.
            // GameMgr2048.Awake reads tipUI, uiPlayAgainPanel and textScore, so all three must be
            // assigned by the end of this method.
            var mgr = Add<GameMgr2048>("GameMgr2048");
            var canvas = Obj("Canvas").transform;
            mgr.textScore = Label("TextScore", canvas, "0");
            var panel = Obj("UIPlayAgainPanel", canvas);
            mgr.uiPlayAgainPanel = panel;
            // Btn gives the object its Image and Button, and the revive script is added to that
            // same object. gameManager points at the manager's GameObject, not at the component.
            var relive = Btn("ButtonRelive", panel.transform).gameObject.AddComponent<Game2048_ButtonRelive>();
            relive.gameManager = mgr.gameObject;
            // Labels are children of the button. Two Text objects under one button are told apart
            // only by their names, TextContent and TextCoins.
            relive.textContent = Label("TextContent", relive.transform);
            relive.textCoins = Label("TextCoins", relive.transform);
            var free = Btn("ButtonFreeRevive", panel.transform).gameObject.AddComponent<Game2048_ButtonFreeRevive>();
            free.gameManager = mgr.gameObject;
            free.textCoin = Label("TextCoin", free.transform);
            (free.imageLoadAd, free.imageLoading) = Spinner(free.transform);
            // TipDialog builds the title, content and three buttons, then adds TipUI. Its
            // transform is stored so the manager's Awake can hide it.
            mgr.tipUI = TipDialog(canvas);
        }

        static void BallTQWZ()
        {
            // Written out in full because both this namespace and MiniGames.Tower are imported,
            // and each declares a GameManager.
            var mgr = Add<AppAdvisory.BallX.GameManager>("GameManagerBallX");
            // The Canvas object itself carries the UIManager. GameManager.Awake reaches the
            // play-again panel through this link, so both uiManager and canvas.uiPlayAgainPanel
            // must be set.
            var canvas = Add<UIManager>("Canvas");
            mgr.uiManager = canvas;
            var panel = Obj("UIPlayAgainPanel", canvas.transform);
            canvas.uiPlayAgainPanel = panel;
            var relive = Btn("ButtonRelive", panel.transform).gameObject.AddComponent<BallTQWZ_ButtonRelive>();
            // Unlike in 2048, these buttons get the canvas object and the panel directly rather
            // than the manager.
            relive.canvas = canvas.gameObject;
            relive.uiPlayAgainPanel = panel;
            relive.textContent = Label("TextContent", relive.transform);
            relive.textCoins = Label("TextCoins", relive.transform);
            var free = Btn("ButtonFreeRevive", panel.transform).gameObject.AddComponent<BallTQWZ_ButtonFreeRevive>();
            free.canvas = canvas.gameObject;
            free.uiPlayAgainPanel = panel;
            free.textContent = Label("TextContent", free.transform);
            (free.imageLoadAd, free.imageLoading) = Spinner(free.transform);
            mgr.tipUI = TipDialog(canvas.transform);
        }

        static void BallWELVELIA()
        {
            // This game builds only a free-revive button: there is no coin revive and no TipUI.
            // The manager's one link is the panel.
            var mgr = Add<GameMgrBall>("GameMgrBall");
            var canvas = Obj("Canvas").transform;
            var panel = Obj("UIPlayAgainPanel", canvas);
            mgr.uiPlayAgainPanel = panel;
            var free = Btn("ButtonFreeRevive", panel.transform).gameObject.AddComponent<BallWELVELIA_ButtonFreeRevive>();
            free.textContent = Label("TextContent", free.transform);
            (free.imageLoadAd, free.imageLoading) = Spinner(free.transform);
        }

        // Mover finds the controller by name, PlayerController by tag. Physics is not simulated: hazards
        // fall only as velocities, and a contact is the OnTriggerEnter2D message sent to the player.
        static void Snake()
        {
            // The object is named GameController and also tagged GameController, so it can be
            // found by either name or tag.
            var go = Obj("GameController");
            go.tag = "GameController";
            var game = go.AddComponent<MiniGames.Snake2.GameController>();
            // ScoreManager sits on the controller's object. GameController reads and writes the
            // score through ScoreManager.Instance.
            var score = go.AddComponent<ScoreManager>();
            // SpawnWaves picks from this array at random. Per the controller's summary, the circle
            // scores and the cube ends the round.
            game.hazards = new[] { Hazard("Circle"), Hazard("Cube") };
            var player = Add<PlayerController>("Player");
            // The player holds a direct reference to the round's controller.
            player.controller = game;
            player.gameObject.AddComponent<AudioSource>();
            player.gameObject.AddComponent<Collider2D>();
            player.gameObject.AddComponent<Rigidbody2D>();
            Add<Boundry>("Boundary").gameObject.AddComponent<Collider2D>();

            var canvas = Obj("Canvas").transform;
            score.scoreText = Label("ScoreText", canvas, "0");
            // startPanel must be set before Start runs. Start shows it only on a first entry, when
            // HasStartOneGame is false.
            game.startPanel = Obj("StartPanel", canvas);
            // Pressing start runs StartGame, which hides this panel and begins spawning.
            Btn("ButtonStart", game.startPanel.transform, "开始").onClick.AddListener(game.StartGame); // inspector call
            var panel = Obj("UIPlayAgainPanel", canvas);
            game.uiPlayAgainPanel = panel;
            var relive = Btn("ButtonRelive", panel.transform).gameObject.AddComponent<Snake_ButtonRelive>();
            relive.uiPlayAgainPanel = panel;
            relive.textContent = Label("TextContent", relive.transform);
            relive.textCoins = Label("TextCoins", relive.transform);
            var free = Btn("ButtonFreeRevive", panel.transform).gameObject.AddComponent<Snake_ButtonFreeRevive>();
            free.uiPlayAgainPanel = panel;
            free.textContent = Label("TextContent", free.transform);
            (free.imageLoadAd, free.imageLoading) = Spinner(free.transform);
            // Restart sets HasStartOneGame and reloads the active scene, so the rebuilt scene
            // skips the start panel and plays at once.
            Btn("ButtonRestart", panel.transform, "再来一局").onClick.AddListener(game.Restart); // inspector call
            // The controller hides this dialog in Awake, along with the play-again panel.
            game.tipUI = TipDialog(canvas);
        }

        /// <summary>
        /// Builds a hazard prefab whose asset name and tag are the same string. SpawnWaves
        /// instantiates copies, and each copy keeps the tag.
        /// </summary>
        static GameObject Hazard(string tag)
        {
            var mover = Prefab<Mover>(tag);
            mover.gameObject.tag = tag;
            mover.gameObject.AddComponent<Rigidbody2D>();
            mover.gameObject.AddComponent<Collider2D>();
            return mover.gameObject;
        }

        // A tap starts the round; each later tap drops the swinging block (GameManager.Update).
        static void Tower()
        {
            // Written out in full for the same clash between the two imported GameManager types.
            var mgr = Add<MiniGames.Tower.GameManager>("GameManagerTower");
            // LevelManager gets an object of its own, with no links set from here.
            Add<LevelManager>("LevelManager");
            var canvas = Obj("Canvas").transform;
            mgr.counterText = Label("CounterText", canvas, "0");
            var panel = Obj("UIPlayAgainPanel", canvas);
            mgr.uiPlayAgainPanel = panel;
            var relive = Btn("ButtonRelive", panel.transform).gameObject.AddComponent<Tower_ButtonRelive>();
            // Tower's buttons take the panel as a Transform, not a GameObject. They also share the
            // manager's CounterText, so both see the same Text.
            relive.uiPlayAgainPanel = panel.transform;
            relive.counterText = mgr.counterText;
            relive.textContent = Label("TextContent", relive.transform);
            relive.textCoins = Label("TextCoins", relive.transform);
            var free = Btn("ButtonFreeRevive", panel.transform).gameObject.AddComponent<Tower_ButtonFreeRevive>();
            free.uiPlayAgainPanel = panel.transform;
            free.counterText = mgr.counterText;
            free.textContent = Label("TextContent", free.transform);
            (free.imageLoadAd, free.imageLoading) = Spinner(free.transform);
            mgr.tipUI = TipDialog(canvas);
        }

        // Level buttons call OnLevelClick(n) (inspector calls with an int); a locked level opens UnlockLevelUI.
        static void PuzzleBallSelectLevel()
        {
            var select = Add<SelectLevelControler>("SelectLevelControler");
            Add<AdmobIntAds>("AdmobIntAds");
            var canvas = Obj("Canvas").transform;
            var levels = Obj("Levels", canvas).transform;
            // Builds 30 buttons, Level1 to Level30, each showing its own number.
            for (int i = 1; i <= 30; i++)
            {
                // Each iteration copies the number into a fresh local for its lambda. Capturing i
                // directly would give every button 31, its value after the loop. With the copy,
                // Level7 calls OnLevelClick(7).
                int level = i;
                Btn("Level" + i, levels, i.ToString()).onClick.AddListener(() => select.OnLevelClick(level));
            }

            // The unlock screen starts inactive. OnLevelClick activates it when the chosen level
            // is above the saved unlocked level.
            var go = Obj("UnlockLevelUI", canvas, false);
            var panel = Obj("Panel", go.transform).transform;
            Btn("ButtonClose", panel);
            Label("TextContent", panel);
            // The video and coin buttons sit inside their background images under the
            // UnlockLevelUI root, not inside Panel.
            var video = Btn("ButtonVideoUnlock", Add<Image>("ImageVideoBg", go.transform).transform);
            var coin = Btn("ButtonCoinUnlock", Add<Image>("ImageCoinBg", go.transform).transform);
            var unlock = go.AddComponent<UnlockLevelUI>();
            unlock.textVideoContent = Label("TextVideoContent", video.transform);
            (unlock.imageLoadAd, unlock.imageLoading) = Spinner(video.transform);
            unlock.textCoinContent = Label("TextCoinContent", coin.transform);
            // The coin count label is nested one level deeper, under ImageCoin inside the coin
            // button.
            unlock.textCoins = Label("TextCoins", Add<Image>("ImageCoin", coin.transform).transform);
            select.unlockLevelUI = unlock;
            // SelectLevelControler.Awake hides this dialog, so it must be assigned by the end of
            // the build.
            select.tipUI = TipDialog(canvas);
        }

        // The hint button is on the game screen; the play-again panel (shown by a level's fail, whose
        // script is not in src/) holds the two generic free-revive buttons.
        static void PuzzleBallMain()
        {
            // Board.Awake hides the hint child, so board.hint is set right after the component is
            // added.
            var board = Add<Board>("Board");
            board.hint = Obj("Hint", board.transform);
            var canvas = Obj("Canvas").transform;
            // The panel is named UIPlayerAgainPanel (with "Player") and starts inactive. The hint
            // button and both revive buttons take this same transform.
            var panel = Obj("UIPlayerAgainPanel", canvas, false).transform;
            // The hint button sits on the canvas rather than in the panel, so it stays visible
            // while the level is being played.
            var hint = Btn("ButtonGetHint", canvas).gameObject.AddComponent<PuzzleBall_ButtonGetHint>();
            // The hint button's hintRegion is the same object that Board shows and hides in
            // IEShowHint.
            hint.hintRegion = board.hint.transform;
            hint.uiPlayerAgainPanel = panel;
            hint.textContent = Label("TextContent", hint.transform);
            (hint.imageLoadAd, hint.imageLoading) = Spinner(hint.transform);

            // ButtonFreeRevive and ButtonFreeRelive are separate scripts. Each has its own content
            // label, ad badge and spinner.
            var revive = Btn("ButtonFreeRevive", panel).gameObject.AddComponent<ButtonFreeRevive>();
            revive.uiPlayerAgainPanel = panel;
            revive.textContent = Label("TextContent", revive.transform);
            (revive.imageLoadAd, revive.imageLoading) = Spinner(revive.transform);
            var relive = Btn("ButtonFreeRelive", panel).gameObject.AddComponent<ButtonFreeRelive>();
            relive.uiPlayerAgainPanel = panel;
            relive.textContent = Label("TextContent", relive.transform);
            (relive.imageLoadAd, relive.imageLoading) = Spinner(relive.transform);
        }
    }
}
