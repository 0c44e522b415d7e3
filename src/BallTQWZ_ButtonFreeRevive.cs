/*
 * Runs a revive button that plays a forced video ad and, when the ad finishes, spends the single
 * free revive by setting ReliveData.isRelive and replaying through the UIManager on the assigned
 * canvas. Awake and OnEnable read that shared flag to decide whether the button and its ad
 * indicator stay on. While the loading image is active, Update counts elapsed time. A loaded video
 * restores the stored material, sets the revive text and enables the button. Running past
 * ReliveData.loadAdLimitTime shows the no-video text, hides the spinner and disables the button.
 */
using UnityEngine;
using UnityEngine.UI;
using AppAdvisory.BallX;

public class BallTQWZ_ButtonFreeRevive : MonoBehaviour {

    public Text textContent;
    Button buttonFreeRevive;
    Material buttonVideoMaterial;
    public Image imageLoading;
    public Image imageLoadAd;
    public GameObject uiPlayAgainPanel;
    public GameObject canvas;
    UIManager uiMgr;
    float time = 0;
    void Awake () {
        buttonFreeRevive = GetComponent<Button>();
        uiMgr = canvas.GetComponent<UIManager>();
        // The button's own material is kept and removed here, and Update puts it back only once a
        // video has loaded.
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

    void ButtonFreeRevive_OnClick()
    {
        // OnLoadAdFinished is passed as the completion callback, so the revive happens only after
        // the video ends.
        SELVADORAds.ShowVideoForForce(OnLoadAdFinished);

    }

    void OnLoadAdFinished()
    {
        ReliveData.isRelive = true;
        Relive();
    }

    void OnEnable()
    {
        if (ReliveData.isRelive == true)
        {
            buttonFreeRevive.image.material = null;
            buttonFreeRevive.interactable = false; // the one revive is used: the button stays off
            imageLoadAd.gameObject.SetActive(false); // no spinner, so Update does not enable it again
        }
    }

    void Relive()
    {
        ReliveData.isBallTQWZRelive = true;
        uiMgr.OnReplayButton();
    }

    void Update()
    {
        if (imageLoading.gameObject.activeInHierarchy)
        {
            time += Time.deltaTime;
            // With a limit of 5, the spinner turns at 180 degrees per second for up to 5 seconds
            // of active frames. The counter returns to 0 on success or timeout, so a later wait
            // starts fresh.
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
                // Hiding imageLoading stops this branch from running again until something
                // reactivates it.
                textContent.text = LanguageDefine.Get(LanguageKey.NoVideo);
                time = 0;
                imageLoading.gameObject.SetActive(false);
                buttonFreeRevive.interactable = false;
            }
        }
    }
}
