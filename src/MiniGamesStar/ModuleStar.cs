/*
 * Entry point of the star scene. It shows the main UI on Start, keeps HasGame for an unfinished
 * round, and stores the tap mode in PlayerPrefs, where IsTouchTwiceMode reads it back.
 */
using SeldeNex;
using UnityEngine;

namespace MiniGamesStar
{
    /// <summary>
    /// 星星玩法入口：进入场景显示主界面；声音与点击模式设置。
    /// </summary>
    public class ModuleStar : MonoBehaviour
    {
        const string KeyTouchTwiceMode = "StarTouchTwiceMode";

        public static ModuleStar Instance { get; private set; }

        /// <summary>
        /// 有未结束的对局（返回主界面时保留）
        /// </summary>
        public bool HasGame;

        public bool IsTouchTwiceMode
        {
            // Stored as 1 or 0; a missing key reads as 0, which is single-tap mode.
            get { return PlayerPrefs.GetInt(KeyTouchTwiceMode, 0) == 1; }
        }

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            UIMgr.Instance.ShowUI(E_UIType.Star_Main);
        }

        public void SetOpenAudio(bool open)
        {
            SoundMgr.Sound = open;
        }

        public void SetTouchMode(bool isTouchTwice)
        {
            PlayerPrefs.SetInt(KeyTouchTwiceMode, isTouchTwice ? 1 : 0);
            // Save writes to disk right away instead of waiting for the application to quit.
            PlayerPrefs.Save();
        }

        void OnDestroy()
        {
            Instance = null;
        }
    }
}
