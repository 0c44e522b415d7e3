/*
 * Keeps a list of shadow transforms per stage type under this object. GetShadow hands out an
 * inactive shadow from that type's list or creates a new child, and a shadow becomes reusable once
 * other code deactivates it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MiniGamesJump
{
    /// <summary>
    /// 影子池（挂在 StageShadowRoot 上）：按碟子类型给影子，碟子回收时隐藏的影子再拿来用
    /// </summary>
    public class JumpPoolShadow : MonoBehaviour
    {
        private Dictionary<E_StageType, List<Transform>> _shadows;

        //复活时也会调用：只建一次，正在用的影子不动
        public void Init()
        {
            if (_shadows == null)
            {
                _shadows = new Dictionary<E_StageType, List<Transform>>();
            }
        }

        public Transform GetShadow(E_StageType type)
        {
            List<Transform> list;
            // A type seen for the first time gets an empty list, which falls through to creating a
            // shadow.
            if (!_shadows.TryGetValue(type, out list))
            {
                list = new List<Transform>();
                _shadows[type] = list;
            }
            // Reuse depends only on activeSelf, so a shadow hidden by the stage pool's Despawn is
            // picked up again here.
            Transform shadow = list.Find(s => !s.gameObject.activeSelf);
            if (shadow == null)
            {
                shadow = new GameObject(type + "Shadow").transform;
                shadow.SetParent(transform, false);
                list.Add(shadow);
            }
            shadow.gameObject.SetActive(true);
            shadow.localScale = Vector3.one;
            return shadow;
        }
    }
}
