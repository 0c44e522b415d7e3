/*
 * Starts the Umeng analytics SDK with a fixed key and a channel id, then sends named events to it.
 */
namespace BelteLio.Analytics
{
    using Umeng;
    using UnityEngine;

    public class UmengManager : MonoBehaviour
    {
        private static string appKey = "YOUR_UMENG_APP_KEY";
        public static string Channel
        {
            get
            {
                // Every read overwrites plat, so a product named Game yields Android_Game_ plus
                // the fixed suffix.
                plat = "HuaWei";
                return Platform + "_" + Application.productName + "_" + plat;
            }
        }

        public static string plat;

        public static string Platform = "Android";

        public static void InitUmeng()
        {
            Analytics.StartWithAppKeyAndChannelId(appKey, Channel);
        }

        public static void SendScene(string eventName)
        {
            Analytics.Event(eventName);
        }

    }

}
