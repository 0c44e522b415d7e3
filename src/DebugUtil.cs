using UnityEngine;

/// <summary>
/// 日志输出; toScreen 为 true 时同时写入 Tools 的屏幕调试信息
/// </summary>
public static class DebugUtil
{
    public static void Info(string msg, bool toScreen = false)
    {
        Debug.Log(msg);
        if (toScreen) Tools.AddMsg(msg);
    }

    public static void Error(string msg, bool toScreen = false)
    {
        Debug.LogError(msg);
        if (toScreen) Tools.AddMsg(msg);
    }
}
