/*
 * Switches scenes behind a black fade. GotoScene starts a coroutine that darkens the Image over
 * fadeTime unscaled seconds, runs cleanup for some scenes, loads the target scene and then fades
 * back. The static instance is the fader placed in the scene or, when there is none, a new one
 * kept across loads.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 切换场景: 遮罩渐黑, 做该场景的清理并加载场景, 再渐亮
/// </summary>
public class ScreenFader : MonoBehaviour
{
    public float fadeTime = 0.3f;
    private static ScreenFader _instance;
    private bool _isLoading;
    private Image _mask;

    // 场景里没有放置时, 创建一个跨场景保留的
    public static ScreenFader instance
    {
        get
        {
            if (_instance == null)
            {
                var go = new GameObject("ScreenFader");
                _instance = go.AddComponent<ScreenFader>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
    }

    void Awake()
    {
        // A fader placed in the scene takes over the static reference when it wakes.
        _instance = this;
        _mask = GetComponent<Image>();
    }

    // 渐黑到加载之间再次调用被忽略; 渐亮时调用则直接开始新的切换
    public void GotoScene(E_SceneType sceneType)
    {
        if (_isLoading) return;
        StopAllCoroutines();
        StartCoroutine(Fade(sceneType));
    }

    IEnumerator Fade(E_SceneType sceneType)
    {
        // Set before the first yield so that a second GotoScene during the darkening is ignored.
        _isLoading = true;
        // 用不受 timeScale 影响的时间 (游戏暂停时 timeScale 为 0)
        float start = Time.unscaledTime;
        while (Time.unscaledTime - start < fadeTime)
        {
            // Example: with fadeTime 0.3, 0.15 s in gives alpha 0.5.
            SetAlpha((Time.unscaledTime - start) / fadeTime);
            yield return null;
        }
        // Forces full black, since the loop can end with alpha just short of 1.
        SetAlpha(1);
        // SceneMgr 不用遮罩时的清理: Star 的界面在离开 Star 时销毁 (进入前 UIHall 刚预加载了它们), 进 BallWELVELIA 前关横幅
        if (SceneManager.GetActiveScene().name == E_SceneType.Star.ToString())
        {
            UIMgr.Instance.DisposeUI_Star();
        }
        if (sceneType == E_SceneType.BallWELVELIA)
        {
            SDKConroller.Instance.HideBanner();
        }
        // LoadScene is the synchronous form; the new scene takes over at the end of this frame.
        SceneManager.LoadScene(sceneType.ToString());
        _isLoading = false;
        start = Time.unscaledTime;
        while (Time.unscaledTime - start < fadeTime)
        {
            // Runs 1 down to 0 over the same fadeTime. Example: 0.1 s into a 0.3 s fade gives
            // alpha about 0.67.
            SetAlpha(1 - (Time.unscaledTime - start) / fadeTime);
            yield return null;
        }
        SetAlpha(0);
    }

    void SetAlpha(float alpha)
    {
        if (_mask != null) _mask.color = new Color(0, 0, 0, alpha);
    }
}
