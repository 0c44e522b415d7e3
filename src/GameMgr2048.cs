using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 2048 的一局：分数、结束面板。复活时重新加载场景，分数经 ReliveData 带过去继续。
/// </summary>
public class GameMgr2048 : MonoBehaviour
{
    public static GameMgr2048 instance;
    public Transform tipUI;
    public GameObject uiPlayAgainPanel;
    public Text textScore;
    public float totalScore;

    void Awake()
    {
        instance = this;
        tipUI.gameObject.SetActive(false);
        uiPlayAgainPanel.SetActive(false);
        // A revive reloads this scene: the round goes on from the saved score, which is used once.
        if (ReliveData.isGame2048Relive)
        {
            totalScore = ReliveData.game2048Score;
            ReliveData.game2048Score = 0;
        }
        textScore.text = totalScore.ToString();
    }

    public void AddScore(float score)
    {
        totalScore += score;
        textScore.text = totalScore.ToString();
    }

    public void GameOver()
    {
        uiPlayAgainPanel.SetActive(true);
    }

    public void SaveTotalScore()
    {
        ReliveData.game2048Score = totalScore;
    }

    void OnDestroy()
    {
        if (instance == this) instance = null;
    }
}
