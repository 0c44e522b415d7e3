/*
 * Declares one callback that receives an ad type, event name and parameter string.
 */
using GameDataEditor;
using UnityEngine;

namespace BelteLio.Ads
{
    public interface IListener
    {
        void onEvent(string adtype, string eventName, string paramString);
    }

}
