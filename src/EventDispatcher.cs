/*
 * Gives the whole program one static entry point for events keyed by GameCore.EMessageType. Every
 * AddListener, RemoveListener and TriggerEvent overload forwards unchanged to a single
 * EventController held in a static field, so listeners registered from any scene reach the same
 * registry. Overloads differ only in how many handler arguments they carry, from none to four.
 * Because the controller lives as long as the class, objects that register must remove their own
 * handlers or call Cleanup.
 */
using System;
using System.Collections.Generic;

public class EventDispatcher
{
    /// <summary>
    /// Created once, when the class is first used. Every static member shares it, and nothing here
    /// replaces it, so Cleanup empties it instead of swapping it.
    /// </summary>
    private static EventController _eventController = new EventController();
    
    // 获取事件注册情况
    public static Dictionary<GameCore.EMessageType, Delegate> TheRouter
    {
        get
        {
            // Returns the controller's own map of message type to delegate. No copy is made here.
            return _eventController.TheRouter;
        }
    }
    
    //无参数事件
    public static void AddListener(GameCore.EMessageType eventType, Action handler)
    {
        _eventController.AddListener(eventType, handler);
    }
    
    //有一个参数事件
    public static void AddListener<T>(GameCore.EMessageType eventType, Action<T> handler)
    {
        _eventController.AddListener<T>(eventType, handler);
    }

    //有两个参数事件
    public static void AddListener<T, U>(GameCore.EMessageType eventType, Action<T, U> handler)
    {
        _eventController.AddListener<T, U>(eventType, handler);
    }

    //有三个参数事件
    public static void AddListener<T, U, V>(GameCore.EMessageType eventType, Action<T, U, V> handler)
    {
        _eventController.AddListener<T, U, V>(eventType, handler);
    }
    
    //有四个参数事件
    public static void AddListener<T, U, V, W>(GameCore.EMessageType eventType, Action<T, U, V, W> handler)
    {
        _eventController.AddListener<T, U, V, W>(eventType, handler);
    }

    //无参数事件
    public static void RemoveListener(GameCore.EMessageType eventType, Action handler)
    {
        _eventController.RemoveListener(eventType, handler);
    }

    //有一个参数事件
    public static void RemoveListener<T>(GameCore.EMessageType eventType, Action<T> handler)
    {
        _eventController.RemoveListener<T>(eventType, handler);
    }

    //有两个参数事件
    public static void RemoveListener<T, U>(GameCore.EMessageType eventType, Action<T, U> handler)
    {
        _eventController.RemoveListener<T, U>(eventType, handler);
    }

    //有三个参数事件
    public static void RemoveListener<T, U, V>(GameCore.EMessageType eventType, Action<T, U, V> handler)
    {
        _eventController.RemoveListener<T, U, V>(eventType, handler);
    }

    //有四个参数事件
    public static void RemoveListener<T, U, V, W>(GameCore.EMessageType eventType, Action<T, U, V, W> handler)
    {
        _eventController.RemoveListener<T, U, V, W>(eventType, handler);
    }

    //广播无参数事件
    public static void TriggerEvent(GameCore.EMessageType eventType)
    {
        _eventController.TriggerEvent(eventType);
    }

    //广播有一个参数事件
    public static void TriggerEvent<T>(GameCore.EMessageType eventType, T arg1)
    {
        _eventController.TriggerEvent<T>(eventType, arg1);
    }

    //广播有两个参数事件
    public static void TriggerEvent<T, U>(GameCore.EMessageType eventType, T arg1, U arg2)
    {
        _eventController.TriggerEvent<T, U>(eventType, arg1, arg2);
    }

    //广播有三个参数事件
    public static void TriggerEvent<T, U, V>(GameCore.EMessageType eventType, T arg1, U arg2, V arg3)
    {
        _eventController.TriggerEvent<T, U, V>(eventType, arg1, arg2, arg3);
    }
    //广播有四个参数事件
    public static void TriggerEvent<T, U, V, W>(GameCore.EMessageType eventType, T arg1, U arg2, V arg3 = default, W arg4 = default)
    {
        // arg3 and arg4 have defaults, but a call like TriggerEvent(type, a, b) written without
        // type arguments binds to the two-argument overload, because V and W cannot be inferred.
        // To reach this overload with the defaults, all four type arguments must be written out.
        _eventController.TriggerEvent<T, U, V, W>(eventType, arg1, arg2, arg3, arg4);
    }

    //清空所有的监听器
    public static void Cleanup()
    {
        _eventController.ClearAllListener();
    }

}
