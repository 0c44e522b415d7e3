/*
 * Defers an ad-load callback to the next Update. InitAd stores a non-null callback and raises a
 * flag, and Update invokes the callback once, then clears both; a second InitAd before that frame
 * replaces the first callback.
 */
using UnityEngine;
public delegate void OnLoadFinished();
public class LoadAdsFinished : MonoBehaviour
{
    public static LoadAdsFinished instance;
    private OnLoadFinished onLoadFinished;
    private bool isLoadAdSuccess;
    void Awake()
    {
        instance = this;
    }
    public void InitAd(OnLoadFinished onLoadFinished)
    {
        if(onLoadFinished != null)
        {
            this.onLoadFinished = onLoadFinished;
            isLoadAdSuccess = true;
        }
    }
    void Update()
    {
        if(isLoadAdSuccess)
        {
            onLoadFinished();
            onLoadFinished = null;
            isLoadAdSuccess = false;
        }
    }
}
