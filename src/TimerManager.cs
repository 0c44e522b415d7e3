/*
 * Runs one-shot delayed callbacks. Schedule stamps a Timer with Time.time plus the delay and adds
 * it to the shared TimerManager list. Each Update removes every timer whose fire time has come and
 * runs its task, unless the owner was destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一个定时任务: 到 Time.time 达到 FireTime 时执行一次 (发起者被销毁则不执行)
/// </summary>
public class Timer
{
    public delegate void Task();

    internal MonoBehaviour Owner;
    internal float FireTime;
    internal Task Callback;
}

/// <summary>
/// 定时器管理, 由 GameMgr.Update 驱动
/// </summary>
public class TimerManager
{
    public static TimerManager Instance { get; private set; } = new TimerManager();

    private List<Timer> _timers = new List<Timer>();

    internal void Add(Timer timer)
    {
        _timers.Add(timer);
    }

    public void Update()
    {
        // 先取出到期的任务再执行, 任务里新加的定时器留到之后
        List<Timer> due = _timers.FindAll(t => t.FireTime <= Time.time);
        _timers.RemoveAll(t => t.FireTime <= Time.time);
        foreach (Timer t in due)
        {
            // A destroyed MonoBehaviour compares equal to null in Unity, so its task is dropped
            // without running.
            if (t.Owner != null && t.Callback != null) t.Callback();
        }
    }

    //退出时丢弃所有任务
    public void OnApplicationQuit()
    {
        _timers.Clear();
    }
}

public static class TimerExtension
{
    //delay 秒后执行一次 task
    public static void Schedule(this MonoBehaviour owner, float delay, Timer.Task task)
    {
        TimerManager.Instance.Add(new Timer { Owner = owner, FireTime = Time.time + delay, Callback = task });
    }
}
