/*
 * Single entry point for scene changes: it records the target type, then either hands the switch
 * to ScreenFader or frees mode-specific resources and loads the scene directly by the enum's name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneMgr : MonoBehaviour
{
    public E_SceneType CurrentSceneType { get; private set; }
    public static SceneMgr Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void LoadSceneAsync(string sceneName, bool useScreenFader = true)
    {
        // Enum.Parse here is case-sensitive and throws for names missing from E_SceneType; "Hall"
        // works.
        LoadSceneAsync((E_SceneType)System.Enum.Parse(typeof(E_SceneType), sceneName), useScreenFader);
    }

    public void LoadSceneAsync(E_SceneType sceneType, bool useScreenFader = true)
    {
        // Set before loading, so UIBase animations can check the new scene type.
        CurrentSceneType = sceneType;
        if (useScreenFader)
        {
            ScreenFader.instance.GotoScene(sceneType);
        }
        else
        {
            switch (sceneType)
            {
                case E_SceneType.Star:
                    UIMgr.Instance.DisposeUI_Star();
                    break;
                case E_SceneType.BallWELVELIA:
                    SDKConroller.Instance.HideBanner();
                    break;
            }
            SceneManager.LoadScene(sceneType.ToString());
        }
    }
}
