// The other games' scenes whose scripts are in src/: "Star" (star matching, FairyGUI windows),
// "MineMenu" (mines board), "QCZJ" (the endless car chase), "QCYX" (car addons showroom), "BLOCK" (block
// puzzle) and "BICYCLE". The hall's other keys (KXTYT, Perish, KnifeHome, CANDY...) have no scripts
// in src/ and stay unregistered: they load empty and `key escape` goes back to the hall.
using block_Puzzle;
using EndlessCarChase;
using MiniGamesMine;
using MiniGamesStar;
using PathologicalGames;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Host.Scenes.Layout;

namespace Host.Scenes
{
    /// <summary>
    /// Builds the scenes for the games whose scripts exist. Each builder creates its objects and
    /// wires their fields and click listeners the way the scene's inspector would have.
    /// </summary>
    public static class GameScenes
    {
        /// <summary>
        /// The keys come from the E_SceneType member names through ToString, so renaming an enum
        /// member changes the scene key that loads.
        /// </summary>
        public static void Register()
        {
            EngineHost.RegisterScene(E_SceneType.Star.ToString(), Star);
            EngineHost.RegisterScene(E_SceneType.MineMenu.ToString(), MineMenu);
            EngineHost.RegisterScene(E_SceneType.QCZJ.ToString(), CarChase);
            EngineHost.RegisterScene(E_SceneType.QCYX.ToString(), CarAddons);
            EngineHost.RegisterScene(E_SceneType.BLOCK.ToString(), BlockPuzzle);
            EngineHost.RegisterScene(E_SceneType.BICYCLE.ToString(), Bicycle);
        }

        /// <summary>The hall preloads the Star windows (UIMgr); ModuleStar.Start shows the main one.</summary>
        static void Star()
        {
            // StarRoot is created under ModuleStar and handed to MatchMgr as its container before
            // ModuleStar and TouchMgr are added.
            var root = Obj("ModuleStar");
            root.AddComponent<MatchMgr>().starRoot = Obj("StarRoot", root.transform);
            root.AddComponent<ModuleStar>();
            root.AddComponent<TouchMgr>();
        }

        /// <summary>
        /// The "MainCamera" tag is what Unity's Camera.main looks for. The callers place the camera
        /// per game, and the mine board uses z = -10 looking at the origin.
        /// </summary>
        static Camera MainCamera(Vector3 position)
        {
            var cam = Add<Camera>("Main Camera");
            cam.tag = "MainCamera";
            cam.transform.position = position;
            return cam;
        }

        /// <summary>The board; ButtonPlay lays it out (inspector call: BoardManager.CreateBoard).</summary>
        static void MineMenu()
        {
            MainCamera(new Vector3(0, 0, -10)).gameObject.AddComponent<RBCameraPinchZoom>();
            var board = Add<BoardManager>("BoardManager");
            // 16 × 10 gives 160 cells, of which 20 are bombs, or one cell in eight.
            board.rows = 16;
            board.cols = 10;
            board.maxBombs = 20;
            // Each cell prefab carries its own explosion prefab, and the board copies the cell
            // from cellPrefab.
            var cell = Prefab<CellBehavior>("Cell");
            cell.explosionPrefab = EngineHost.CreatePrefab("Explosion");
            board.cellPrefab = cell.gameObject;
            // The board exists only after ButtonPlay is pressed, for example with "click
            // Canvas/ButtonPlay". Before that the scene holds only the camera, the board manager
            // and the canvas.
            Btn("ButtonPlay", Obj("Canvas").transform, "Play").onClick.AddListener(board.CreateBoard);
        }

        static void CarChase()
        {
            MainCamera(new Vector3(0, 8, -8));
            Add<EventSystem>("EventSystem");
            var car = Obj("PlayerCar");
            // The car and its Chasis child are both tagged "Player", so either one counts as the
            // player.
            car.tag = "Player";
            car.AddComponent<Collider>();
            var ecc = car.AddComponent<ECCCar>();
            ecc.hitEffect = Prefab<ECCRemoveAfterTime>("HitSparks").transform;
            var chassis = Obj("Chasis", car.transform);
            chassis.tag = "Player";
            chassis.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
            // The Magnet child gets its own collider, separate from the car's.
            Obj("Magnet", car.transform, false).AddComponent<Collider>();

            var controller = Add<ECCGameController>("GameController");
            // The controller reaches the player through this ECCCar reference.
            controller.playerObject = ecc;

            // Obstacles on the road, returned to the pool when hit.
            var pool = Obj("ItemPool");
            pool.AddComponent<SpawnPool>();
            // The three obstacles share one crash-effect prefab.
            var crash = Prefab<ECCRemoveAfterTime>("CrashEffect").transform;
            // Places the rocks in alternating lanes 15 units apart. i=1 gives (-2, 0, 15), i=2
            // gives (2, 0, 30), and i=3 gives (-2, 0, 45).
            for (int i = 1; i <= 3; i++)
            {
                var rock = Obj("Rock" + i, pool.transform);
                rock.transform.position = new Vector3(i % 2 == 0 ? 2 : -2, 0, 15 * i);
                rock.AddComponent<Collider>();
                rock.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
                var obstacle = rock.AddComponent<ECCObstacle>();
                obstacle.hitEffect = crash;
                // Each rock is removed from the road when hit, as the comment above says.
                obstacle.removeOnHit = true;
            }

            var canvas = Obj("Canvas").transform;
            var skills = Obj("Skills", canvas);
            // ECCSkills drives the slider and the three skill buttons below it.
            var skill = skills.AddComponent<ECCSkills>();
            skill.skillSlider = Add<Slider>("SkillSlider", skills.transform);
            var speed = Btn("ButtonSpeed", skills.transform, "Speed", false);
            var magnet = Btn("ButtonMagnet", skills.transform, "Magnet", false);
            var invincible = Btn("ButtonInvincible", skills.transform, "Invincible", false);
            // inspector calls
            speed.onClick.AddListener(skill.AddSpeed);
            magnet.onClick.AddListener(skill.MagnetSkill);
            invincible.onClick.AddListener(skill.InvincibleSkill);
            // The array order (speed, magnet, invincible) matches the order of the listeners wired
            // above.
            skill.skillButtons = new[] { speed, magnet, invincible };
            var select = canvas.gameObject.AddComponent<ECCSelectButton>();
            // Builds ButtonLeft, then ButtonRight. Each steering image is an Image, not a Button,
            // so "click" reports nothing to click on it. Because selectedButton is reassigned on
            // each pass, it ends up as ButtonRight.
            foreach (var left in new[] { true, false })
            {
                var steer = Add<Image>(left ? "ButtonLeft" : "ButtonRight", canvas).gameObject.AddComponent<ECCPlayerController>();
                steer.gameController = controller;
                // Both steering controls get the same Ping of 0.2 and point at the same game
                // controller.
                steer.Ping = 0.2f;
                steer.isLeft = left;
                select.selectedButton = steer.gameObject;
            }
        }

        /// <summary>A car on a turntable changing its theme on a timer, shown in a viewport of the UI.</summary>
        static void CarAddons()
        {
            var main = MainCamera(new Vector3(0, 2, -6));
            var turntable = Add<rotate>("Turntable");
            // The turntable's rotation is set to (0, 30, 0). The car is its child, so the car
            // turns with it.
            turntable.rotation = new Vector3(0, 30, 0);
            var car = Obj("Car", turntable.transform);
            var addons = car.AddComponent<carAddons>();
            addons.car = Obj("Body", car.transform);
            addons.car.AddComponent<MeshRenderer>();
            // Three materials, indexed 0 to 2 by carTheme.Mat.
            addons.ChassisMaterials = new[] { new Material(Shader.Find("Red")), new Material(Shader.Find("Blue")), new Material(Shader.Find("Yellow")) };
            // Makes count children of the car named name plus index, each with a MeshRenderer. For
            // example, Parts("WheelBack", 2) gives WheelBack0 and WheelBack1.
            GameObject[] Parts(string name, int count)
            {
                var parts = new GameObject[count];
                for (int i = 0; i < count; i++) (parts[i] = Obj(name + i, car.transform)).AddComponent<MeshRenderer>();
                return parts;
            }
            addons.AddonFront = Parts("AddonFront", 2);
            addons.AddonMiddle = Parts("AddonMiddle", 2);
            addons.AddonBack = Parts("AddonBack", 2);
            addons.WheelFront = Parts("WheelFront", 2);
            addons.WheelBack = Parts("WheelBack", 2);
            addons.changeParticle = Add<ParticleSystem>("ChangeParticle", car.transform);
            addons.flashParticle = Add<ParticleSystem>("FlashParticle", car.transform);
            // Mat runs 0, 1, 2 across the three themes. Each theme sets exactly one addon slot to
            // -1: aMiddle in the first, aBack in the second and aFront in the third. Every other
            // part index is 0 or 1, within the two-element arrays.
            addons.Theme = new[]
            {
                new carTheme { Mat = 0, aFront = 0, aMiddle = -1, aBack = 0, wheelF = 0, wheelB = 0 },
                new carTheme { Mat = 1, aFront = 1, aMiddle = 0, aBack = -1, wheelF = 1, wheelB = 1 },
                new carTheme { Mat = 2, aFront = -1, aMiddle = 1, aBack = 1, wheelF = 0, wheelB = 1 },
            };
            addons.useThemes = true;
            addons.jumpThroughThemes = true;
            // With useThemes and jumpThroughThemes on, the car changes theme on this two-unit
            // timer.
            addons.RandomizeCarTimer = 2;

            // The corner markers below bound a region 4 wide and 4 tall, from (-2, 3) to (2, -1).
            var view = Obj("Viewport", Obj("Canvas").transform).transform;
            var viewCam = Add<Camera>("ViewportCamera");
            var viewport = viewCam.gameObject.AddComponent<UIViewport>();
            // A second camera carries the UIViewport, which takes the main camera as its source.
            viewport.sourceCamera = main;
            viewport.topLeft = Obj("TopLeft", view).transform;
            viewport.topLeft.position = new Vector3(-2, 3, 0);
            viewport.bottomRight = Obj("BottomRight", view).transform;
            viewport.bottomRight.position = new Vector3(2, -1, 0);
        }

        static void BlockPuzzle()
        {
            MainCamera(new Vector3(0, 0, -10));
            var root = Obj("GameController");
            // ConfigController gets a fresh GameConfig, shared on the same root as MonoUtils and
            // CGameState.
            root.AddComponent<ConfigController>().config = new GameConfig();
            root.AddComponent<MonoUtils>();
            root.AddComponent<CGameState>();
            var board = Obj("Board");
            // The board needs a 2D collider for its CollisionTrigger.
            board.AddComponent<Collider2D>();
            board.AddComponent<CollisionTrigger>();
            var canvas = Obj("Canvas").transform;
            // The score label starts at "0".
            Label("TextScore", canvas, "0");
            // Pause is the one button in this scene that plays a click sound through ButtonSound.
            Btn("ButtonPause", canvas, "Pause").gameObject.AddComponent<ButtonSound>();
        }

        /// <summary>The bike (tagged "player", tires tagged "tire"), a moving arch with its triggers, a switch.</summary>
        static void Bicycle()
        {
            MainCamera(new Vector3(0, 0, -10));
            var bg = Add<BackgroundParallax>("Background");
            // Parallax scale 0.5, reduction factor 1 and smoothing 8.
            bg.parallaxScale = 0.5f;
            bg.parallaxReductionFactor = 1;
            bg.smoothing = 8;

            var bike = Obj("Bicycle");
            // The tag here is lowercase "player", unlike the car chase's "Player", so the two
            // spellings stay distinct.
            bike.tag = "player";
            bike.AddComponent<Rigidbody2D>();
            bike.AddComponent<Collider2D>();
            foreach (var name in new[] { "FrontTire", "BackTire" })
            {
                var tire = Obj(name, bike.transform);
                tire.tag = "tire";
                tire.AddComponent<Collider2D>();
            }

            // Along x, the objects are laid out as forward trigger 6, arch 10, reverse trigger 14,
            // switch 18 and bridge 20.
            var arch = Add<MovingArchScript>("MovingArch");
            arch.transform.position = new Vector3(10, 0, 0);
            var forward = Add<AnimationTrigger>("ArchTrigger");
            forward.transform.position = new Vector3(6, 0, 0);
            forward.movingArchScript = arch;
            var back = Add<AnimationTrigger>("ArchReverseTrigger");
            back.transform.position = new Vector3(14, 0, 0);
            back.movingArchScript = arch;
            back.playInReverse = true;

            // The bridge has no parent and the same false flag as the other hidden objects.
            // BridgeSwitch, with activate set, holds it in obj.
            var bridge = Obj("Bridge", null, false);
            bridge.transform.position = new Vector3(20, -1, 0);
            var switcher = Add<ActivateDeactivateObject>("BridgeSwitch");
            switcher.transform.position = new Vector3(18, 0, 0);
            switcher.obj = bridge;
            switcher.activate = true;
            // Gives each of the three trigger objects a 2D collider.
            foreach (var t in new Component[] { forward, back, switcher }) t.gameObject.AddComponent<Collider2D>();
        }
    }
}
