/*
 * Routes messages by EMessageType to one combined delegate per type, for listeners taking zero to
 * four arguments. Add and Remove check a handler's delegate type against the one already stored
 * and refuse a mismatch with a logged error. TriggerEvent fetches the stored delegate through the
 * same check and calls it. The public overloads only forward to these private helpers.
 */
using System;
using System.Collections.Generic;
using GameCore;

/// <summary>
/// 事件路由: 每个消息类型一个委托, 同一类型只接受同一签名的监听和广播
/// </summary>
public class EventController
{
    /// <summary>
    /// Holds one multicast delegate per message type. Remove deletes a type's key once its last
    /// listener is gone.
    /// </summary>
    private Dictionary<EMessageType, Delegate> _theRouter = new Dictionary<EMessageType, Delegate>();

    public Dictionary<EMessageType, Delegate> TheRouter
    {
        get { return _theRouter; }
    }

    //签名与已注册的不同则报错并拒绝
    private bool CheckSignature(EMessageType eventType, Delegate registered, Type type, string action)
    {
        // The match is on the exact delegate type. Action<int> and Action<long> count as different
        // signatures, and so do Action and Action<T>.
        if (registered.GetType() == type)
        {
            return true;
        }
        DebugUtil.Error(string.Format("{0}失败: 消息 {1} 的监听签名为 {2}, 不是 {3}", action, eventType, registered.GetType(), type));
        return false;
    }

    private void Add(EMessageType eventType, Delegate handler)
    {
        if (handler == null) return;
        Delegate d;
        if (_theRouter.TryGetValue(eventType, out d) && d != null && !CheckSignature(eventType, d, handler.GetType(), "添加监听"))
        {
            return;
        }
        // Delegate.Combine with a null d returns the handler itself, so the first listener needs
        // no special case. Adding the same handler twice makes it run twice per trigger.
        _theRouter[eventType] = Delegate.Combine(d, handler);
    }

    private void Remove(EMessageType eventType, Delegate handler)
    {
        Delegate d;
        if (handler == null || !_theRouter.TryGetValue(eventType, out d) || d == null) return;
        if (!CheckSignature(eventType, d, handler.GetType(), "移除监听")) return;
        // Delegate.Remove drops the last occurrence of handler from the invocation list. A handler
        // that was never added leaves d unchanged.
        d = Delegate.Remove(d, handler);
        if (d == null)
        {
            // Once the key is removed, a later listener with a different signature can register
            // for this type.
            _theRouter.Remove(eventType);
        }
        else
        {
            _theRouter[eventType] = d;
        }
    }

    //没有监听返回 null; 签名不同报错并返回 null
    private T Get<T>(EMessageType eventType) where T : Delegate
    {
        Delegate d;
        if (!_theRouter.TryGetValue(eventType, out d) || d == null) return null;
        // A mismatch means the broadcast's argument types differ from the listeners'. The event is
        // then not delivered at all.
        return CheckSignature(eventType, d, typeof(T), "广播") ? (T)d : null;
    }

    public void AddListener(EMessageType eventType, Action handler) { Add(eventType, handler); }
    public void AddListener<T>(EMessageType eventType, Action<T> handler) { Add(eventType, handler); }
    public void AddListener<T, U>(EMessageType eventType, Action<T, U> handler) { Add(eventType, handler); }
    public void AddListener<T, U, V>(EMessageType eventType, Action<T, U, V> handler) { Add(eventType, handler); }
    public void AddListener<T, U, V, W>(EMessageType eventType, Action<T, U, V, W> handler) { Add(eventType, handler); }

    public void RemoveListener(EMessageType eventType, Action handler) { Remove(eventType, handler); }
    public void RemoveListener<T>(EMessageType eventType, Action<T> handler) { Remove(eventType, handler); }
    public void RemoveListener<T, U>(EMessageType eventType, Action<T, U> handler) { Remove(eventType, handler); }
    public void RemoveListener<T, U, V>(EMessageType eventType, Action<T, U, V> handler) { Remove(eventType, handler); }
    public void RemoveListener<T, U, V, W>(EMessageType eventType, Action<T, U, V, W> handler) { Remove(eventType, handler); }

    public void TriggerEvent(EMessageType eventType)
    {
        Action a = Get<Action>(eventType);
        // The listeners of a combined delegate run in the order they were added.
        if (a != null) a();
    }

    public void TriggerEvent<T>(EMessageType eventType, T arg1)
    {
        Action<T> a = Get<Action<T>>(eventType);
        if (a != null) a(arg1);
    }

    public void TriggerEvent<T, U>(EMessageType eventType, T arg1, U arg2)
    {
        Action<T, U> a = Get<Action<T, U>>(eventType);
        if (a != null) a(arg1, arg2);
    }

    public void TriggerEvent<T, U, V>(EMessageType eventType, T arg1, U arg2, V arg3)
    {
        Action<T, U, V> a = Get<Action<T, U, V>>(eventType);
        if (a != null) a(arg1, arg2, arg3);
    }

    public void TriggerEvent<T, U, V, W>(EMessageType eventType, T arg1, U arg2, V arg3, W arg4)
    {
        Action<T, U, V, W> a = Get<Action<T, U, V, W>>(eventType);
        if (a != null) a(arg1, arg2, arg3, arg4);
    }

    public void ClearAllListener()
    {
        _theRouter.Clear();
    }
}
