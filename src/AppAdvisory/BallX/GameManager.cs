using UnityEngine;
using UnityEngine.UI;

namespace AppAdvisory.BallX
{
    /// <summary>
    /// 一局的分数与结束；UIManager 的再来一局按钮调用 Replay。
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public static GameManager instance;
        public Transform tipUI;
        public UIManager uiManager;
        public Text textScore;
        public int score;
        public bool isGameOver;

        void Awake()
        {
            instance = this;
            tipUI.gameObject.SetActive(false);
            uiManager.uiPlayAgainPanel.SetActive(false);
            textScore.text = "0";
        }

        public void AddScore(int value)
        {
            if (isGameOver) return;
            score += value;
            textScore.text = score.ToString();
        }

        public void GameOver()
        {
            isGameOver = true;
            uiManager.uiPlayAgainPanel.SetActive(true);
        }

        /// <summary>
        /// A revive (isBallTQWZRelive, used once) goes on with the score; otherwise a new round from 0.
        /// </summary>
        public void Replay()
        {
            if (ReliveData.isBallTQWZRelive)
            {
                ReliveData.isBallTQWZRelive = false;
            }
            else
            {
                score = 0;
                textScore.text = "0";
            }
            isGameOver = false;
        }

        void OnDestroy()
        {
            if (instance == this) instance = null;
        }
    }
}
