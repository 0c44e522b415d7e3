/*
 * Derives from SdkBase without overriding anything, so every call uses the base behaviour.
 */
using UnityEngine;

public class SdkForAndroid  : SdkBase  {

    private AndroidJavaClass   _jc = null;
    private AndroidJavaObject _activity = null;
}
