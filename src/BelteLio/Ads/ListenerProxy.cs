/*
 * Bridges the Java listener interface named in the constructor to a C# IListener and passes each
 * call through unchanged.
 */
using UnityEngine;

namespace BelteLio.Ads
{
    //自定义AndroidJavaProxy类,用于调用android接口
    public class ListenerProxy : AndroidJavaProxy
    {
        // 为Android接口设置C#回调
        private IListener listener;

        //构造时指定需要实现的java接口
        internal ListenerProxy(IListener listener) : base("com.beltelio.ads.Base.Listener.IUnityListener")
        {
            this.listener = listener;
        }

        // 实现Android接口方法
        private void onListenerEvent(string adtype, string eventName, string paramString)
        {
            // Unity finds this private method by its name and parameters, so renaming it stops
            // delivery. A null listener drops events.
            if (listener != null)
            {
                listener.onEvent(adtype, eventName, paramString);
            }
        }
    }
}
