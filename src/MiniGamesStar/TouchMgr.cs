/*
 * Sets the star game's touch manager as a static Instance and lets callers forget the star picked
 * first in two-tap mode.
 */
using UnityEngine;

namespace MiniGamesStar
{
    public class TouchMgr : MonoBehaviour
    {
        public static TouchMgr Instance { get; private set; }
        GameObject _selectStar;     //两次点击模式下第一次点中的星星

        void Awake()
        {
            Instance = this;
        }

        public void ClearSelectTwoMode()
        {
            _selectStar = null;
        }

        void OnDestroy()
        {
            Instance = null;
        }
    }
}
