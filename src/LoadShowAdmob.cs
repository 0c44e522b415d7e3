/*
 * Hides the video-ad background child when the SELVADORAds flags say there is nothing to show,
 * checked each time the object is enabled.
 */
using UnityEngine;
using BelteLio.Ads;
/// <summary>
/// 控制inmap广告界面的显示
/// </summary>
public class LoadShowAdmob : MonoBehaviour
{
    private GameObject adsGo;
    private GameObject adsBg;
    private bool isFirst;

    void Awake()
    {
        // Throws NullReferenceException if there is no child named "ImageVideoBg".
        adsGo = transform.Find("ImageVideoBg").gameObject;
        isFirst = true;
    }



    void OnEnable()
    {
        // Taken together, the two checks hide the child whenever IsHaveNative is false and either
        // IsHaveAds or IsPass is false. Nothing in this class sets it active again.
        if (!SELVADORAds.IsHaveAds && !SELVADORAds.IsHaveNative)
        {
            adsGo.SetActive(false);
        }

        //设置了不显示
        if (!SELVADORAds.IsPass && !SELVADORAds.IsHaveNative)
        {
            adsGo.SetActive(false);
        }
        isFirst = false;
    }

    void OnDisable()
    {
    }
}
