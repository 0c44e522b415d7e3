using UnityEngine;

namespace SeldeNex
{
    /// <summary>
    /// 挂在对象上的事件节点基类 (AppMgr 继承它)
    /// </summary>
    public class EventNode : MonoBehaviour
    {
    }
}
