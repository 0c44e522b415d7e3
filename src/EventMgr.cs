using UnityEngine;

/// <summary>
/// GameMgr 实例化的事件对象 (GoEventMgr, 如界面事件系统) 跨场景保留
/// </summary>
public class EventMgr : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
