/*
 * Holds one stage's type, shadow and size factor. HalfSize turns the size factor into the landing
 * radius, e.g. ScaleSize 1 gives 0.375, and ChangeMode turns the stage a quarter turn and, for the
 * piano, asks GameMgr for its particles.
 */
using UnityEngine;

namespace MiniGamesJump
{
    /// <summary>
    /// 碟子（跳台）：类型、影子、大小；没有美术时就是带这个组件的空物体
    /// </summary>
    public class StageBase : MonoBehaviour
    {
        public E_StageType StageType;
        public Transform TransShadow;
        //影子与占地的缩放（魔方的 transform 不缩放，但按 0.6 算）
        public float ScaleSize = 1f;

        //占地边长 0.75（GameMgr 按此摆放）乘以缩放，落点离中心在一半以内算站上
        public float HalfSize { get { return 0.75f * 0.5f * ScaleSize; } }

        /// <summary>
        /// 站在上面三秒没动就换一种样子：转 90 度；钢琴换时奏出音符
        /// </summary>
        public void ChangeMode()
        {
            transform.Rotate(0, 90, 0);
            if (StageType == E_StageType.Piano && GameMgr.Instance != null)
            {
                GameMgr.Instance.ShowPianoParticle();
            }
        }
    }
}
