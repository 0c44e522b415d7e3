// Registers every scene layout by the name the scripts load it with.
using UnityEngine;

namespace Host.Scenes
{
    public static class Layouts
    {
        public static void RegisterAll()
        {
            EngineHost.RegisterScene("Launch", LaunchScene.Build);
            EngineHost.RegisterScene(E_SceneType.Hall.ToString(), HallScene.Build);
            EngineHost.RegisterScene(E_SceneType.JumpNew.ToString(), JumpScene.Build);

            // The games' scenes (E_SceneType names, "CANDY", "BICYCLE", "Game", ...) go here.
            GameScenes.Register();
            ReviveScenes.Register();
        }
    }
}
