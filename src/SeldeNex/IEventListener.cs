namespace SeldeNex {
/// <summary>
/// 所有事件监听的基类
/// </summary>
    public interface IEventListener
    {

        /// <summary>
        /// 处理事件
        /// </summary>
        bool HandlerEvent(EventDefine id, object param1 = null, object param2 = null);

        /// <summary>
        /// Ordering value for listeners; direction is set by the dispatcher.
        /// </summary>
        int EventPriority { get; }
    }
}
