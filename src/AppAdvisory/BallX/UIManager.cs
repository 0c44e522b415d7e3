/*
 * Holds the canvas's play-again panel. OnReplayButton hides it, and the ball manager also hides it
 * at start.
 */
using UnityEngine;

namespace AppAdvisory.BallX
{
    /// <summary>
    /// 画布上的界面：结束面板与再来一局（复活也走这里）。
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        public GameObject uiPlayAgainPanel;

        public void OnReplayButton()
        {
            uiPlayAgainPanel.SetActive(false);
        }
    }
}
