/*
 * Forwards a scene load, with or without the screen fader, to SceneMgr's instance.
 */
namespace MiniGames.PuzzleBall
{
    public static class CUtils
    {
        public static void LoadScene(E_SceneType sceneType, bool useScreenFader)
        {
            SceneMgr.Instance.LoadSceneAsync(sceneType, useScreenFader);
        }
    }
}
