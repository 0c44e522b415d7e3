/*
 * Holds the star game's static pause flag for matching, which popups set while they are shown, and
 * shows or hides the star root. Awake clears the pause and hides the stars.
 */
using UnityEngine;

namespace MiniGamesStar
{
    public class MatchMgr : MonoBehaviour
    {
        public static MatchMgr Instance { get; private set; }
        /// <summary>
        /// 暂停消除（弹窗显示时）
        /// </summary>
        public static bool IsPauseMatch;
        public GameObject starRoot;

        void Awake()
        {
            Instance = this;
            IsPauseMatch = false;
            ShowOrHideStar(false);
        }

        public void ShowOrHideStar(bool show)
        {
            starRoot.SetActive(show);
        }

        void OnDestroy()
        {
            Instance = null;
        }
    }
}
