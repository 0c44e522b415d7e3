/*
 * Reports whether the pointer is over a UI element. It checks the first touch's finger when there
 * is a touch, otherwise the mouse, and returns false when there is no EventSystem.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace MiniGamesJump
{
    public static class MyUtils
    {
        /// <summary>
        /// 按在 UI 上不算起跳：手指（没有触摸时是鼠标）下面有 UI 元素
        /// </summary>
        public static bool IsClickOnUI()
        {
            if (EventSystem.current == null)
            {
                return false;
            }
            if (Input.touchCount > 0)
            {
                return EventSystem.current.IsPointerOverGameObject(Input.touches[0].fingerId);
            }
            return EventSystem.current.IsPointerOverGameObject();
        }
    }
}
