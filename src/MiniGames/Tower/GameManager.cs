/*
 * Runs one tower round from taps. GameReady clears the score and shows the counter, the first tap
 * calls StartGame, and each later tap drops the hanging block at its current swing offset. Drop
 * scores a hit, raises a perfect event when the block is close enough and restarts the swing,
 * while a miss calls GameOver, which hides the counter and shows the play-again panel. Each step
 * raises a static event for any subscriber.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MiniGames.Tower
{
    /// <summary>
    /// 一局叠塔：准备、开始、每块落下得分（对准为完美）、失败；各阶段发出事件给 LevelManager。
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public delegate void Event();
        public static event Event onGameReadyEvent;
        public static event Event onGameStartedEvent;
        public static event Event onGameOverEvent;
        public static event Event onScoreEvent;
        public static event Event onPerfectScoreEvent;

        public static GameManager Instance { get; private set; }

        public Transform tipUI;
        public GameObject uiPlayAgainPanel;
        public Text counterText;
        [Tooltip("Half width of a block: a drop further off than this misses")]
        public float blockHalfWidth = 1f;
        [Tooltip("A drop within this offset is perfect")]
        public float perfectRange = 0.1f;
        [Tooltip("The hanging block swings this far to each side, once per swingTime seconds")]
        public float swingWidth = 1.5f;
        public float swingTime = 2f;

        public int score;
        public bool IsPlaying { get; private set; }
        /// <summary>
        /// Time the current swing began. Start, revive and each hit reset it, so the swing phase
        /// starts over.
        /// </summary>
        float _swingStart;

        void Awake()
        {
            Instance = this;
            tipUI.gameObject.SetActive(false);
        }

        void Start()
        {
            GameReady();
        }

        void Update()
        {
            // A tap starts the round, then each tap drops the swinging block.
            if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began && !uiPlayAgainPanel.activeSelf)
            {
                // The offset is a sine of the time since _swingStart. Example: with swingWidth 1.5
                // and swingTime 2, a tap half a second in gives 1.5 * sin(pi/2) = 1.5, a miss when
                // blockHalfWidth is 1.
                if (!IsPlaying)
                    StartGame();
                else
                    Drop(swingWidth * (float)System.Math.Sin((Time.time - _swingStart) * 2 * System.Math.PI / swingTime));
            }
        }

        public void GameReady()
        {
            score = 0;
            IsPlaying = false;
            counterText.text = "0";
            counterText.gameObject.SetActive(true);
            uiPlayAgainPanel.SetActive(false);
            onGameReadyEvent?.Invoke();
        }

        public void StartGame()
        {
            IsPlaying = true;
            _swingStart = Time.time;
            onGameStartedEvent?.Invoke();
        }

        /// <summary>
        /// A block dropped this far off the one below: scores, perfect when close enough, or ends the round.
        /// </summary>
        public void Drop(float offset)
        {
            // Drops outside a round are ignored.
            if (!IsPlaying) return;
            // The absolute value judges left and right alike. Example: offset -0.05 gives distance
            // 0.05, a perfect drop with perfectRange 0.1, while 1.2 is past blockHalfWidth 1 and
            // ends the round.
            float distance = offset < 0 ? -offset : offset;
            if (distance > blockHalfWidth)
            {
                GameOver();
                return;
            }
            score++;
            counterText.text = score.ToString();
            onScoreEvent?.Invoke();
            if (distance <= perfectRange)
            {
                onPerfectScoreEvent?.Invoke();
            }
            // Because sin(0) is 0, the next block starts its swing from the centre.
            _swingStart = Time.time;
        }

        public void GameOver()
        {
            IsPlaying = false;
            counterText.gameObject.SetActive(false);
            uiPlayAgainPanel.SetActive(true);
            onGameOverEvent?.Invoke();
        }

        /// <summary>
        /// A revive: the round goes on from its score, as a new game for the challenges.
        /// </summary>
        public void OnReliveButton()
        {
            // Unlike GameReady, this leaves score untouched, so the round continues from the
            // points it already has.
            IsPlaying = true;
            _swingStart = Time.time;
            onGameStartedEvent?.Invoke();
        }

        void OnDestroy()
        {
            Instance = null;
        }
    }
}
