// Stand-in for the Java classes the game reaches through AndroidJavaObject (no Java VM here):
// java.util.HashMap and com.unity3d.player.UnityPlayer, whose currentActivity is the ads and
// billing SDK's activity (AdsSdk.Activity).
using System.Collections.Generic;

namespace Java
{
    // java.util.HashMap: the map SDKConroller fills for event data.
    public class HashMap
    {
        readonly Dictionary<object, object> entries = new Dictionary<object, object>();

        public void clear() { entries.Clear(); }
        public object put(object key, object value) { object old; entries.TryGetValue(key, out old); entries[key] = value; return old; }
    }

    // com.unity3d.player.UnityPlayer
    public static class UnityPlayer
    {
        public static AdsSdk.Activity currentActivity { get { return AdsSdk.Activity.Current; } }
    }
}
