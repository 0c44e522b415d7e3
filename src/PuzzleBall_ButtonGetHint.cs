/*
 * Offers a hint in exchange for watching a video ad. OnEnable hides the button after a revive or
 * when SELVADORAds.JudgeAds reports no ads. A click plays the video, and its callback starts
 * Board's hint coroutine. While the loading spinner is active, Update polls for a loaded video for
 * up to ReliveData.loadAdLimitTime seconds, then either enables the button or gives up.
 */
using MiniGames.PuzzleBall;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 获取提示
/// </summary>
public class PuzzleBall_ButtonGetHint : MonoBehaviour
{
    public Image imageLoading;
    public Image imageLoadAd;
    public Transform hintRegion;
    public Transform uiPlayerAgainPanel;
    private Button buttonGetHint;
    public Text textContent;
    private float time;
    void Awake()
    {
        buttonGetHint = GetComponent<Button>();
        buttonGetHint.interactable = true;
        imageLoadAd.gameObject.SetActive(true);
        buttonGetHint.onClick.AddListener(ButtonGetHint_OnClick);
    }
    void OnEnable()
    {
        if (ReliveData.isRelive || !SELVADORAds.JudgeAds())
        {
            buttonGetHint.gameObject.SetActive(false);
            buttonGetHint.interactable = false;
            imageLoadAd.gameObject.SetActive(false);
        }
        else
        {
            buttonGetHint.interactable = true;
            imageLoadAd.gameObject.SetActive(true);
        }
    }
    void OnDestroy()
    {
    }
    void OnLoadADFinished()
    {
        StartCoroutine(Board.instance.IEShowHint());
    }
    void ButtonGetHint_OnClick()
    {
        SELVADORAds.ShowVideoForForce(OnLoadADFinished);
    }
    void Update()
    {
        if (imageLoading.gameObject.activeInHierarchy)
        {
            time += Time.deltaTime;
            // With the 40-second default and a spin rate of 180 degrees per second, the spinner
            // makes about 20 turns before the timeout branch disables the button.
            if (time < ReliveData.loadAdLimitTime)
            {
                if (SELVADORAds.IsVideoLoaded() && DateInfo.Instance.CheckDateTime())
                {
                    imageLoading.transform.localEulerAngles = new Vector3(0, 0, 0);
                    time = 0f;
                    imageLoading.gameObject.SetActive(false);
                    imageLoadAd.gameObject.SetActive(false);
                    buttonGetHint.interactable = true;
                }
                else
                {
                    imageLoading.transform.Rotate(0, 0, -Time.deltaTime * 180);
                }
            }
            else
            {
                // Hiding the spinner stops further polling, since the whole check only runs while
                // the spinner is active.
                textContent.text = LanguageDefine.Get(LanguageKey.GetHint);
                imageLoading.gameObject.SetActive(false);
                buttonGetHint.interactable = false;
            }
        }
    }
}
