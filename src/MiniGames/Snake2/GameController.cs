/*
 * Runs one dodge round. StartGame resets the score and starts a coroutine that spawns a random
 * hazard above the screen every spawnWait seconds while IsPlaying holds. GameOver stops spawning
 * and shows the play-again panel. ContinueGame restores the saved revive score, spawns again and
 * sets IsInvincible for invincibleTime. The static HasStartOneGame survives scene reloads, so
 * after a replay Start begins the round at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MiniGames.Snake2
{
    /// <summary>
    /// 一局：从上方落下圆（得分）和方块（结束），落速 speed；复活后短暂无敌继续。
    /// </summary>
    public class GameController : MonoBehaviour
    {
        public static GameController Instance { get; private set; }
        /// <summary>
        /// False when entered from the hall (the start panel waits for the player); a replay starts at once.
        /// </summary>
        public static bool HasStartOneGame;

        public Transform tipUI;
        public GameObject startPanel;
        public GameObject uiPlayAgainPanel;
        public GameObject[] hazards;
        public float spawnX = 2.5f;
        public float spawnY = 6f;
        public float spawnWait = 0.8f;
        public float speed = 3f;
        public float invincibleTime = 3f;

        public bool IsInvincible { get; private set; }
        public bool IsPlaying { get; private set; }

        void Awake()
        {
            Instance = this;
            tipUI.gameObject.SetActive(false);
            uiPlayAgainPanel.SetActive(false);
        }

        void Start()
        {
            startPanel.SetActive(!HasStartOneGame);
            if (HasStartOneGame)
            {
                StartGame();
            }
        }

        public void StartGame()
        {
            HasStartOneGame = true;
            startPanel.SetActive(false);
            ScoreManager.Instance.Score = 0;
            // IsPlaying is set before the coroutine starts, because SpawnWaves checks it before
            // its first spawn.
            IsPlaying = true;
            StartCoroutine(SpawnWaves());
        }

        IEnumerator SpawnWaves()
        {
            // The loop tests IsPlaying once per spawn, so after GameOver it exits when its current
            // wait ends.
            while (IsPlaying)
            {
                // The int form of Random.Range excludes the upper bound, so the index is always
                // valid for a non-empty array.
                GameObject hazard = hazards[Random.Range(0, hazards.Length)];
                // x is drawn from -spawnX to spawnX at the fixed height spawnY. With the defaults,
                // that is -2.5 to 2.5 at y = 6.
                Instantiate(hazard, new Vector3(Random.Range(-spawnX, spawnX), spawnY, 0), Quaternion.identity);
                yield return new WaitForSeconds(spawnWait);
            }
        }

        public void AddScore()
        {
            // Points count only while a round is running.
            if (IsPlaying)
            {
                ScoreManager.Instance.Score++;
            }
        }

        public void GameOver()
        {
            // The guard stops a second fatal hit from handling the end of the round again.
            if (!IsPlaying) return;
            IsPlaying = false;
            uiPlayAgainPanel.SetActive(true);
        }

        /// <summary>
        /// After a revive: the saved score back, spawning again, invincible for invincibleTime.
        /// </summary>
        public void ContinueGame()
        {
            // The score comes back from ReliveData rather than from ScoreManager's current value.
            ScoreManager.Instance.Score = ReliveData.gameSnakeScore;
            IsPlaying = true;
            StartCoroutine(SpawnWaves());
            StartCoroutine(Invincible());
        }

        IEnumerator Invincible()
        {
            IsInvincible = true;
            yield return new WaitForSeconds(invincibleTime);
            IsInvincible = false;
        }

        public void Restart()
        {
            ReliveData.isGameSnakeRelive = false;
            // Restart resets the revive fields in ReliveData so the reloaded round does not resume
            // a revive.
            ReliveData.reliveTime = 1;
            HasStartOneGame = true;
            // Reloading destroys this object, while the static fields keep their values into the
            // new scene.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

        void OnDestroy()
        {
            Instance = null;
        }
    }
}
