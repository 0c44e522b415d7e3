namespace SeldeNex
{
    /// <summary>
    /// IEventListener.HandlerEvent 的事件 id (目前没有脚本发送 SeldeNex 事件)
    /// </summary>
    public enum EventDefine
    {
    }
}
