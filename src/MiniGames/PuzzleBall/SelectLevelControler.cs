/*
 * On a level click, stores the level in Prefs.currentLevel, then loads the main puzzle scene or
 * shows the unlock panel depending on the saved unlocked level. Awake hides the tip dialog.
 */
using UnityEngine;

namespace MiniGames.PuzzleBall
{
    /// <summary>
    /// 选关：已解锁（PuzzleBallLevel 及以下）的关卡直接进入，否则弹出解锁界面。
    /// </summary>
    public class SelectLevelControler : MonoBehaviour
    {
        public static SelectLevelControler instance;
        public Transform tipUI;
        public UnlockLevelUI unlockLevelUI;

        void Awake()
        {
            instance = this;
            tipUI.gameObject.SetActive(false);
        }

        public void OnLevelClick(int level)
        {
            Prefs.currentLevel = level;
            // Unlocked levels run from 1 up to the saved PuzzleBallLevel, which is 1 when nothing
            // is saved. With 5 saved, level 5 loads the scene and level 6 opens the unlock panel.
            if (level <= PlayerPrefs.GetInt("PuzzleBallLevel", 1))
            {
                CUtils.LoadScene(E_SceneType.PuzzleBall_Main, true);
            }
            else
            {
                unlockLevelUI.gameObject.SetActive(true);
            }
        }

        void OnDestroy()
        {
            if (instance == this) instance = null;
        }
    }
}
