/*
 * Keeps the Snake2 score on a static Instance. Setting Score writes the number into scoreText
 * straight away, Awake starts it at zero and OnDestroy clears Instance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MiniGames.Snake2
{
    public class ScoreManager : MonoBehaviour
    {
        public static ScoreManager Instance { get; private set; }
        public Text scoreText;
        int _score;

        public int Score
        {
            get { return _score; }
            set
            {
                _score = value;
                scoreText.text = _score.ToString();
            }
        }

        void Awake()
        {
            Instance = this;
            Score = 0;
        }

        void OnDestroy()
        {
            Instance = null;
        }
    }
}
