/*
 * Declares delegate types: DelPositive and DelNegative type the confirm and cancel callbacks sent
 * with ShowTip events in this code. The loading panel finds its progress image and time label by
 * child name in Awake and clears its timer and fill whenever it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
public delegate void LoadingAdFailed();
public delegate void DelPositive();
public delegate void DelNegative();
public delegate void NormalSign();
public class LoadingAdUI : MonoBehaviour
{
    private Image imageProgress;
    private float time;
    public float limitTime;
    private Text textTime;
    public LoadingAdFailed loadingAdFailed;
    public DelPositive delPostive;
    public DelNegative delNegative;
    public NormalSign normalSign;
    void Awake()
    {
        InitUIOnAwake();
        InitDataOnAwake();
        InitListenerOnAwake();
    }
    private void InitUIOnAwake()
    {
        imageProgress = transform.Find("ImageProgress").GetComponent<Image>();
        textTime = transform.Find("TextTime").GetComponent<Text>();
    }
    private void InitDataOnAwake()
    {

    }
    private void InitListenerOnAwake()
    {

    }
    void Update()
    {
    }
    void OnDisable()
    {
        // Resetting on disable means the panel starts from an empty bar the next time it is shown.
        time = 0f;
        imageProgress.fillAmount = 0f;
    }
}
