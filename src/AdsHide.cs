/*
 * Shows this object on wake only when SELVADORAds reports ads plus pass or native, unless relive
 * is set.
 */
using UnityEngine;

public class AdsHide : MonoBehaviour
{
    private void Awake()
    {
        gameObject.SetActive(false);
        if (SELVADORAds.IsHaveAds)
        {
            if (SELVADORAds.IsPass || SELVADORAds.IsHaveNative)
            {
                gameObject.SetActive(true);
            }
        }
        if (SELVADORAds.IsRelive)
        {
            gameObject.SetActive(false);
        }
    }
}
