using FairyGUI;
using UnityEngine;

namespace SeldeNex
{
    /// <summary>
    /// 声音开关: 默认打开, 保存在 PlayerPrefs 的 "Sound" (1 开 0 关)
    /// </summary>
    public class SoundMgr : MonoBehaviour
    {
        public static bool Sound
        {
            get { return PlayerPrefs.GetInt("Sound", 1) == 1; }
            set
            {
                PlayerPrefs.SetInt("Sound", value ? 1 : 0);
                // FairyGUI 的按钮音效跟随开关
                GRoot.inst.soundVolume = value ? 1 : 0;
            }
        }
    }
}
