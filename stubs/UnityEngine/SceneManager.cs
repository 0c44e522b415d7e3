// Stand-in for Unity's UnityEngine.SceneManagement (engine not available here): scenes are layouts registered
// with EngineHost.RegisterScene; loading destroys what DontDestroyOnLoad does not keep and builds the layout.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = EngineHost.sceneName };
        public static void LoadScene(string sceneName) => EngineHost.LoadScene(sceneName, null);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            EngineHost.LoadScene(sceneName, op);
            return op;
        }
    }
}
