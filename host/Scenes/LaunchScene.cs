// Scene "Launch": the Launcher with its GameManager prefab (GameMgr with its event object,
// AdsManager and ScreenFader: the managers that live across scenes).
using BelteLio;
using BelteLio.Ads;
using UnityEngine;
using static Host.Scenes.Layout;

namespace Host.Scenes
{
    public static class LaunchScene
    {
        public static void Build()
        {
            var launcher = Add<Launcher>("Launcher");
            launcher.GameManagerPrefab = GameManagerPrefab();
        }

        /// <summary>GameManager prefab: one root kept by DontDestroyOnLoad (GameMgr and AdsManager ask for it).</summary>
        static GameObject GameManagerPrefab()
        {
            var root = EngineHost.CreatePrefab("GameManager");
            var gameMgr = root.AddComponent<GameMgr>();
            gameMgr.GoEventMgr = EngineHost.CreatePrefab("EventMgr");
            gameMgr.AudioBtnClick = new AudioClip { name = "AudioBtnClick" }; // blank placeholder
            // Native ads ticked: with it off (and GameMgr.isHaveAds off) SignUI and ShopUI hide their
            // ad buttons and then read their labels, which throws.
            root.AddComponent<AdsManager>().isHaveNative = true;
            // The fade mask: ScreenFader fades the Image on its own object.
            var fader = Obj("ScreenFader", root.transform);
            fader.AddComponent<UnityEngine.UI.Image>().color = new Color(0, 0, 0, 0);
            fader.AddComponent<ScreenFader>();
            return root;
        }
    }
}
