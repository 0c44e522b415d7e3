/*
 * Sets the static Instance on Awake and hides the play-again panel. Relive hides the panel again
 * without resetting anything, and OnDestroy clears Instance.
 */
using UnityEngine;

namespace MiniGamesBall
{
    /// <summary>
    /// 球球的管理者：复活时收起结束面板，在原地继续。
    /// </summary>
    public class GameMgrBall : MonoBehaviour
    {
        public static GameMgrBall Instance { get; private set; }
        public GameObject uiPlayAgainPanel;

        void Awake()
        {
            Instance = this;
            uiPlayAgainPanel.SetActive(false);
        }

        public void Relive()
        {
            uiPlayAgainPanel.SetActive(false);
        }

        void OnDestroy()
        {
            Instance = null;
        }
    }
}
