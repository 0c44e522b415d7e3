/*
 * Runs the ad-based free revive on the jump game's retry panel. Awake clears ReliveData.isRelive,
 * so each load of the component allows one revive. When the ads call returns through its callback,
 * ClickAdsToRevive sets the flag, puts the player back at its stored spot and hides the panel;
 * later enables then keep the button disabled. While the loading spinner is visible, Update waits
 * up to ReliveData.loadAdLimitTime for a video, then either unlocks the button or shows a no-video
 * message.
 */
using MiniGamesJump;
using UnityEngine;
using UnityEngine.UI;
using BelteLio.Ads;

public class JumpNew_ButtonFreeRevive : MonoBehaviour
{
    /// <summary>
    /// The image loading.
    /// </summary>
    public Image imageLoading;

    /// <summary>
    /// The load ad.
    /// </summary>
    public Image imageLoadAd;

    /// <summary>
    /// The ui player again panel.
    /// </summary>
    public Transform uiPlayerAgainPanel;

    /// <summary>
    /// The player parent.
    /// </summary>
    public Transform playerParent;

    /// <summary>
    /// 免费复活
    /// </summary>
    public Text textContent;

    /// <summary>
    /// The button free revive.
    /// </summary>
    private Button buttonFreeRevive;

    /// <summary>
    /// The time.
    /// </summary>
    private float time = 0;

    /// <summary>
    /// The click ads times.
    /// </summary>
    private int clickAdsTimes = 0;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        ReliveData.isRelive = false;
        buttonFreeRevive = GetComponent<Button>();
        buttonFreeRevive.image.material = null;
        if (ReliveData.isRelive)
        {
            buttonFreeRevive.interactable = false;
            imageLoadAd.gameObject.SetActive(false);
        }
        else
        {
            buttonFreeRevive.interactable = true;
            imageLoadAd.gameObject.SetActive(true);
        }
        buttonFreeRevive.onClick.AddListener(ButtonFreeRevive_OnClick);
    }

    private void OnEnable()
    {
        if (ReliveData.isRelive)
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
    }

    /// <summary>
    /// 看广告复活
    /// </summary>
    void ButtonFreeRevive_OnClick()
    {
        SELVADORAds.ShowVideoForForce(ClickAdsToRevive);
    }

    /// <summary>
    /// 看完广告后复活
    /// </summary>
    public void ClickAdsToRevive()
    {
        ReliveData.isRelive = true;
        Relive();
    }

    /// <summary>
    /// 复活
    /// </summary>
    void Relive()
    {
        var x = JumpPlayer.beforePos.x;
        // Places the player at a fixed height of 5 at the stored x and z, in place of the stored
        // y.
        var y = 5f;
        var z = JumpPlayer.beforePos.z;

        playerParent.localPosition = new Vector3(x, y, z);
        // Zeroes the rotation of the first child only; the parent's rotation is left as it was.
        playerParent.GetChild(0).localEulerAngles = new Vector3(0, 0, 0);
        MiniGamesJump.GameMgr.Instance.ReLive();
        uiPlayerAgainPanel.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
    }

    void Update()
    {
        if (imageLoading.gameObject.activeInHierarchy)
        {
            // time counts only while the spinner is shown and returns to 0 on either outcome, so
            // each wait starts fresh.
            time += Time.deltaTime;

            if (time < ReliveData.loadAdLimitTime)
            {
                if (SELVADORAds.IsVideoLoaded())
                {
                    imageLoading.transform.localEulerAngles = new Vector3(0, 0, 0);
                    time = 0;
                    textContent.text = LanguageDefine.Get(LanguageKey.GoldRevive);
                    imageLoadAd.gameObject.SetActive(false);
                    buttonFreeRevive.interactable = true;
                }
                else
                {
                    // Spins at 180 degrees per second, with negative z turning it clockwise on
                    // screen. If the limit were 5 seconds, that is two and a half turns before
                    // giving up.
                    imageLoading.transform.Rotate(0, 0, -Time.deltaTime * 180);
                }
            }
            else
            {
                textContent.text = LanguageDefine.Get(LanguageKey.NoVideo);
                time = 0;
                // Hiding the spinner stops this block from running on later frames.
                imageLoading.gameObject.SetActive(false);
                buttonFreeRevive.interactable = false;
            }
        }
    }
}
