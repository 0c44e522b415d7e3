// Stand-in for the Umeng analytics SDK's Umeng.Analytics (an analytics service): nothing is sent;
// the calls are recorded so a test can read what would have been sent.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        public static string AppKey { get; private set; }
        public static string ChannelId { get; private set; }
        public static readonly List<string> Events = new List<string>(); // event ids, in order

        static Analytics()
        {
            EngineHost.Resetting += () => { AppKey = null; ChannelId = null; Events.Clear(); };
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            AppKey = appKey;
            ChannelId = channelId;
        }

        public static void Event(string eventId) => Events.Add(eventId);
    }
}
