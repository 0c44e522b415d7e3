/*
 * Keeps the live ball manager in a static field. Awake hides the tip dialog and the play-again
 * panel reached through uiManager, and OnDestroy clears the field if it still points here.
 */
using UnityEngine;

namespace AppAdvisory.BallX
{
    /// <summary>
    /// 球球的管理者：开局收起提示框与结束面板。
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public static GameManager instance;
        public Transform tipUI;
        public UIManager uiManager;

        void Awake()
        {
            instance = this;
            tipUI.gameObject.SetActive(false);
            uiManager.uiPlayAgainPanel.SetActive(false);
        }

        void OnDestroy()
        {
            if (instance == this) instance = null;
        }
    }
}
