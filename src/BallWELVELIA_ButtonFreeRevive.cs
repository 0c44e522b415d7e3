/*
 * Runs the free video revive for the WELVELIA game. The single-use ReliveData.isRelive flag gates
 * the button, and a finished forced video calls GameMgrBall.Instance.Relive. Each time the button
 * is enabled, it resets its state from the flag and asks AdsManager to load a full video. While
 * the loading image is active, Update waits up to ReliveData.loadAdLimitTime for SELVADORAds to
 * report a loaded video, then either enables the button or shows the no-video text.
 */
using UnityEngine;
using UnityEngine.UI;
using MiniGamesBall;

using BelteLio.Ads;

public class BallWELVELIA_ButtonFreeRevive : MonoBehaviour {

    public Text textContent;
    Button buttonFreeRevive;
    Material buttonVideoMaterial;
    public Image imageLoading;
    public Image imageLoadAd;
    public GameObject spwanManagerObj;
    float time = 0;
    void Awake () {
        buttonFreeRevive = GetComponent<Button>();
        // The material is stored and cleared, so the button looks plain until Update sees a loaded
        // video and restores it.
        buttonVideoMaterial = buttonFreeRevive.image.material;
        buttonFreeRevive.image.material = null;
        buttonFreeRevive.onClick.AddListener(ButtonFreeRevive_OnClick);

        if (ReliveData.isRelive == true)
        {
            buttonFreeRevive.interactable = false;
            imageLoadAd.gameObject.SetActive(false);
        }
        else
        {
            buttonFreeRevive.interactable = true;
            imageLoadAd.gameObject.SetActive(true);
        }
    }

        /// <summary>
        /// Unlike the TQWZ button, this also turns the button back on when the revive is unused.
        /// The material stays cleared until a video is detected.
        /// </summary>
        void OnEnable()
        {
            if (ReliveData.isRelive == true)
            {
                buttonFreeRevive.image.material = null;
                buttonFreeRevive.interactable = false;
                imageLoadAd.gameObject.SetActive(false);
            }
            else
            {
                buttonFreeRevive.interactable = true;
                imageLoadAd.gameObject.SetActive(true);
            }

            // A load is requested on every enable, whichever branch ran above.
            AdsManager.Instance.LoadFullVideo();
        }

    void ButtonFreeRevive_OnClick()
    {
        SELVADORAds.ShowVideoForForce(OnLoadAdFinished);
    }

    void OnLoadAdFinished()
    {
        // The flag is set before reviving, so the next OnEnable disables the button.
        ReliveData.isRelive = true;
        GameMgrBall.Instance.Relive();
    }

    void OnDestroy()
    {
    }

    void Update()
    {
        if (imageLoading.gameObject.activeInHierarchy)
        {
            time += Time.deltaTime;
            // Elapsed time adds up only on frames when the spinner is active in the hierarchy.
            // With a limit of 5, about 5 seconds of visible spinning pass before the no-video
            // state.
            if (time < ReliveData.loadAdLimitTime)
            {
                if (SELVADORAds.IsVideoLoaded())
                {
                    buttonFreeRevive.image.material = buttonVideoMaterial;
                    imageLoading.transform.localEulerAngles = new Vector3(0, 0, 0);
                    time = 0;
                    textContent.text = LanguageDefine.Get(LanguageKey.GoldRevive);
                    imageLoadAd.gameObject.SetActive(false);
                    buttonFreeRevive.interactable = true;
                }
                else
                {
                    imageLoading.transform.Rotate(0, 0, -Time.deltaTime * 180);
                }
            }
            else
            {
                textContent.text = LanguageDefine.Get(LanguageKey.NoVideo);
                time = 0;
                imageLoading.gameObject.SetActive(false);
                buttonFreeRevive.interactable = false;
            }
        }
    }
}
