/*
 * Refresh clamps the camera position into the box from minLimit to maxLimit, one axis at a time.
 */
using UnityEngine;

namespace MiniGamesMine
{
    /// <summary>
    /// 相机移动范围；棋盘比视野小时（min 大于 max）相机停在中间。
    /// </summary>
    public class RBCameraPinchZoom : MonoBehaviour
    {
        public Vector3 minLimit;
        public Vector3 maxLimit;

        public void Refresh()
        {
            Vector3 pos = transform.position;
            transform.position = new Vector3(Limit(pos.x, minLimit.x, maxLimit.x), Limit(pos.y, minLimit.y, maxLimit.y), Limit(pos.z, minLimit.z, maxLimit.z));
        }

        static float Limit(float value, float min, float max)
        {
            // Example: min 2 and max -2 give 0, the centre, while min -2, max 2 and value 5 give
            // 2.
            return min > max ? (min + max) / 2 : Mathf.Clamp(value, min, max);
        }
    }
}
