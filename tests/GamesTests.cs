/*
 * Loads single game scenes without booting the hall and drives their scripts through clicks,
 * SendMessage calls for trigger and collision events, and stepped game time. The tests cover the
 * mines board's neighbour counts, camera placement and explosions; the car chase's skill meter,
 * skills, obstacles and button steering; the snake's scoring, game over and invincible continue;
 * and the bicycle level's moving arch and bridge switch. Roots finds spawned effects by their
 * clone names among the scene's root objects.
 */
using System.Collections.Generic;
using System.Linq;
using EndlessCarChase;
using MiniGames.Snake2;
using MiniGamesMine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The other games' scripts: mines, car chase, snake, bicycle.</summary>
    public class GamesTests : EngineTest
    {
        /// <summary>
        /// Spawned effects have no parent, so counting root objects by name counts the spawned
        /// copies.
        /// </summary>
        static IEnumerable<GameObject> Roots(string name) => EngineHost.RootObjects.Where(o => o.name == name);

        [Fact]
        public void MinesBoardCountsNeighbourBombsFitsTheCameraAndExplodes()
        {
            Load("MineMenu");
            // The camera is moved away first, so the position checked below shows that the board
            // placed it.
            Camera.main.transform.position = new Vector3(4, 9, -10);
            Click("Canvas/ButtonPlay");
            var board = GameObject.Find("BoardManager").GetComponent<BoardManager>();
            var cells = board.GetComponentsInChildren<CellBehavior>();
            // This scene's board has 16 by 10 cells and 20 bombs.
            Assert.Equal(16 * 10, cells.Length);
            var bombs = cells.Where(c => c.hasBomb).Select(c => c.transform.position).ToList();
            Assert.Equal(20, bombs.Count);
            foreach (var cell in cells)
            {
                Vector3 p = cell.transform.position;
                // Each cell's bombsAround must equal the number of bombs within 1 on both axes,
                // itself excluded: up to eight neighbours, fewer on the edges.
                Assert.Equal(bombs.Count(b => b != p && Mathf.Abs(b.x - p.x) <= 1 && Mathf.Abs(b.y - p.y) <= 1), cell.bombsAround);
            }
            // Building the board moves the camera to (0, 3, -10).
            Assert.Equal(new Vector3(0, 3, -10), Camera.main.transform.position);

            board.ExplodeAllBombs();
            Run(0.6f);
            // After 0.6 s there is one explosion at each bomb position, matched after sorting both
            // lists by x, then y.
            Assert.Equal(bombs.OrderBy(b => b.x).ThenBy(b => b.y), Roots("Explosion(Clone)").Select(e => e.transform.position).OrderBy(b => b.x).ThenBy(b => b.y));

            var small = new GameObject("Small").AddComponent<BoardManager>();
            (small.rows, small.cols, small.maxBombs, small.cellPrefab) = (2, 2, 10, board.cellPrefab);
            small.CreateBoard();
            Assert.All(small.GetComponentsInChildren<CellBehavior>(), c => Assert.Equal((true, 3), (c.hasBomb, c.bombsAround)));
        }

        [Fact]
        public void CarChaseMeterShowsOneSkillAndEachSkillEndsAfterItsTimeOrOnReset()
        {
            Load("QCZJ");
            var skills = GameObject.Find("Canvas/Skills").GetComponent<ECCSkills>();
            var car = GameObject.Find("PlayerCar").GetComponent<ECCCar>();
            var glow = car.GetComponentInChildren<MeshRenderer>();
            Button[] ShownButtons() => skills.skillButtons.Where(b => b.gameObject.activeSelf).ToArray();
            // The meter fills in about 10 s: there is no skill button at 9.8 s and exactly one at
            // 10.2 s.
            Run(9.8f);
            Assert.Empty(ShownButtons());
            Run(0.4f);
            var first = Assert.Single(ShownButtons());
            // Using the offered skill hides its button.
            Click("Canvas/Skills/" + first.name);
            Assert.Empty(ShownButtons());
            foreach (var b in skills.skillButtons) if (b != first) b.onClick.Invoke(); // the other two at once
            // With all three skills active, speed is 15, a Magnet child hangs under the car, the
            // car is invincible and the glow's emission is set to this colour.
            Assert.Equal((15f, true, true), (car.speed, GameObject.Find("PlayerCar/Magnet") != null, car.isInvincible));
            Assert.Equal(new Color(0.8f, 0.6f, 0.1f, 1), glow.material.GetColor("_EmissionColor"));

            // After 5.1 s every effect has ended: speed back to 10, the magnet gone, invincibility
            // off, emission black, and the meter refilling from near zero.
            Run(5.1f);
            Assert.Equal((10f, false, false), (car.speed, GameObject.Find("PlayerCar/Magnet") != null, car.isInvincible));
            Assert.Equal(Color.black, glow.material.GetColor("_EmissionColor"));
            Assert.InRange(skills.skillSlider.value, 0, 0.02f); // drained, filling again

            Run(10.2f);
            Assert.Single(ShownButtons());
            // Two skills are started. One second later, UpdateSkillSlider has left the car at
            // speed 10 with no magnet and the meter at 0, well before the 5 s the effects
            // otherwise last.
            skills.skillButtons[0].onClick.Invoke();
            skills.skillButtons[1].onClick.Invoke();
            Run(1f);
            skills.UpdateSkillSlider();
            Assert.Equal((10f, false, 0f), (car.speed, GameObject.Find("PlayerCar/Magnet") != null, skills.skillSlider.value));
            Run(1f);
            Assert.True(skills.skillSlider.value > 0); // the meter fills again
        }

        [Fact]
        public void CarChaseObstacleDamagesUnlessThePlayerIsInvincibleAndGoesBackToThePool()
        {
            Load("QCZJ");
            var car = GameObject.Find("PlayerCar").GetComponent<ECCCar>();
            var hit = car.GetComponent<Collider>();
            var rock = GameObject.Find("ItemPool/Rock1");
            // The trigger message is sent by hand with the player's collider. The rock leaves the
            // player at health 9 and is hidden back in the pool, and one spark effect and one
            // crash effect are spawned; the crash effect is gone after 1.1 s.
            rock.SendMessage("OnTriggerStay", hit);
            Assert.Equal(9, car.health);
            Assert.False(rock.activeSelf);
            Assert.Single(Roots("HitSparks(Clone)"));
            Assert.Single(Roots("CrashEffect(Clone)"));
            Run(1.1f);
            Assert.Empty(Roots("CrashEffect(Clone)"));

            // While the player is invincible, a rock does no damage and the invincibility line is
            // logged.
            car.isInvincible = true;
            GameObject.Find("ItemPool/Rock2").SendMessage("OnTriggerStay", hit);
            Assert.Equal(9, car.health);
            Assert.True(Logged("玩家无敌了"));

            // isInvincible does not protect a car other than the player: the police car also ends
            // at health 9, the value the player's first hit left.
            var other = new GameObject("Police");
            var police = other.AddComponent<ECCCar>();
            police.isInvincible = true;
            GameObject.Find("ItemPool/Rock3").SendMessage("OnTriggerStay", other.AddComponent<Collider>());
            Assert.Equal(9, police.health);
        }

        [Fact]
        public void CarChaseSteeringRampsAfterPingAndDropsToZeroOnRelease()
        {
            Load("QCZJ");
            var game = GameObject.Find("GameController").GetComponent<ECCGameController>();
            var left = GameObject.Find("Canvas/ButtonLeft").GetComponent<ECCPlayerController>();
            var right = GameObject.Find("Canvas/ButtonRight").GetComponent<ECCPlayerController>();
            var pointer = new PointerEventData(EventSystem.current);
            // Holding left, steering stays 0 for the first 0.15 s, reaches about -0.5 by 0.7 s,
            // turns the car's forward to negative x, and settles near -1 by 1.7 s.
            left.OnPointerDown(pointer);
            Run(0.15f);
            Assert.Equal(0, game.btnRotate);
            Run(0.55f);
            Assert.InRange(game.btnRotate, -0.6f, -0.4f);
            Assert.True(game.playerObject.transform.forward.x < 0);
            Run(1f);
            Assert.InRange(game.btnRotate, -1.04f, -1f);
            // Release sets steering to 0 at once; holding right then ramps it the same way with
            // the opposite sign, about 0.3 after 0.5 s.
            left.OnPointerUp(pointer);
            Assert.Equal(0, game.btnRotate);
            right.OnPointerDown(pointer);
            Run(0.5f);
            Assert.InRange(game.btnRotate, 0.2f, 0.4f);
        }

        [Fact]
        public void SnakeScoresCirclesEndsOnACubeAndScoresCubesWhileInvincible()
        {
            GameController.HasStartOneGame = false; // as the hall's snake button does
            Load("Snake");
            Click("Canvas/StartPanel/ButtonStart");
            var game = GameController.Instance;
            var player = GameObject.Find("Player");
            // Touch spawns the given hazard, lets it start for a frame, sends it to the player's
            // trigger and runs one more frame so the outcome shows.
            GameObject Touch(int hazard)
            {
                var go = Object.Instantiate(game.hazards[hazard]);
                Frames();
                player.SendMessage("OnTriggerEnter2D", go.GetComponent<Collider2D>());
                Frames();
                return go;
            }
            // Hazard 0, the circle, is destroyed, the score becomes 1 and the player's sound
            // plays.
            var circle = Touch(0);
            Assert.True(circle == null);
            Assert.Equal("1", TextAt("Canvas/ScoreText"));
            Assert.True(player.GetComponent<AudioSource>().isPlaying);

            // Hazard 1, the cube, ends the game and opens the play-again panel; the cube is set
            // falling at -speed and is destroyed within 0.25 s.
            var cube = Touch(1);
            Assert.Equal(-game.speed, cube.GetComponent<Rigidbody2D>().velocity.y);
            Assert.False(game.IsPlaying);
            Assert.NotNull(GameObject.Find("Canvas/UIPlayAgainPanel"));
            Run(0.25f);
            Assert.True(cube == null);

            // The score is seeded to 1 before continuing. While invincible, a cube scores (1 to 2)
            // instead of ending the game, and the invincibility lapses within 3 s.
            ReliveData.gameSnakeScore = 1;
            game.ContinueGame();
            Touch(1);
            Assert.True(game.IsPlaying);
            Assert.Equal("2", TextAt("Canvas/ScoreText"));
            Run(3f);
            Assert.False(game.IsInvincible);
        }

        [Fact]
        public void BicycleArchMovesForPlayerOnlyAndTheSwitchActsOnceForATire()
        {
            Load("BICYCLE");
            var bike = GameObject.Find("Bicycle");
            var tire = GameObject.Find("Bicycle/FrontTire").GetComponent<Collider2D>();
            var arch = GameObject.Find("MovingArch").transform;
            // A tire entering the arch trigger leaves the arch at y 0. The bicycle's collision
            // with the trigger raises it to y 3 within 1.1 s, and the reverse trigger lowers it
            // back to 0.
            GameObject.Find("ArchTrigger").SendMessage("OnTriggerEnter2D", tire);
            Run(1.1f);
            Assert.Equal(0, arch.localPosition.y);
            GameObject.Find("ArchTrigger").SendMessage("OnCollisionEnter2D", new Collision2D(bike));
            Run(1.1f);
            Assert.Equal(3, arch.localPosition.y);
            GameObject.Find("ArchReverseTrigger").SendMessage("OnTriggerEnter2D", bike.GetComponent<Collider2D>());
            Run(1.1f);
            Assert.Equal(0, arch.localPosition.y);

            var switcher = GameObject.Find("BridgeSwitch");
            // The switch ignores the bicycle body's collider and shows the bridge when a tire
            // enters. After the bridge is hidden, a later tire collision does not show it again.
            switcher.SendMessage("OnTriggerEnter2D", bike.GetComponent<Collider2D>());
            Assert.Null(GameObject.Find("Bridge"));
            switcher.SendMessage("OnTriggerEnter2D", tire);
            var bridge = GameObject.Find("Bridge");
            Assert.NotNull(bridge);
            bridge.SetActive(false);
            switcher.SendMessage("OnCollisionEnter2D", new Collision2D(tire.gameObject));
            Assert.False(bridge.activeSelf);
        }
    }
}
