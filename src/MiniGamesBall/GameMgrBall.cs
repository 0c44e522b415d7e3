using UnityEngine;
using UnityEngine.UI;

namespace MiniGamesBall
{
    /// <summary>
    /// 一局的分数与结束；复活在原地继续，分数保留。
    /// </summary>
    public class GameMgrBall : MonoBehaviour
    {
        public static GameMgrBall Instance { get; private set; }
        public GameObject uiPlayAgainPanel;
        public Text textScore;
        public int score;
        public bool IsGameOver { get; private set; }

        void Awake()
        {
            Instance = this;
            uiPlayAgainPanel.SetActive(false);
            textScore.text = "0";
        }

        public void AddScore(int value)
        {
            if (IsGameOver) return;
            score += value;
            textScore.text = score.ToString();
        }

        public void GameOver()
        {
            IsGameOver = true;
            uiPlayAgainPanel.SetActive(true);
        }

        public void Relive()
        {
            IsGameOver = false;
            uiPlayAgainPanel.SetActive(false);
        }

        void OnDestroy()
        {
            Instance = null;
        }
    }
}
