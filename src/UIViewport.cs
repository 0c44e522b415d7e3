using UnityEngine;

/// <summary>
/// Unity doesn't support viewports for UI, so this is used to draw a 3D scene in a portion of the screen (for example, in the inventory).
///
/// TL;DR: A viewport is essentially a window into the 3D world. Use it when you need a 3D window in the UI.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;

    void Start()
    {
        mCam = GetComponent<Camera>();
        if (sourceCamera == null) sourceCamera = Camera.main;
    }
  
    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            // Only topLeft is checked; hiding it switches this camera off.
            if (topLeft.gameObject.activeInHierarchy)
            {
                Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
                Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

                // Screen y grows upward, so the bottom-right corner gives the rect's y origin. For
                // example, on a 1000x500 screen with corners at (100,400) and (300,200), the rect
                // is (0.1, 0.4, 0.2, 0.4).
                Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
                // Orthographic size follows the rect height, so a height of 0.4 with fullSize 1
                // gives a size of 0.4.
                float size = fullSize * rect.height;

                if (rect != mCam.rect) mCam.rect = rect;
                if (mCam.orthographicSize != size) mCam.orthographicSize = size;
                mCam.enabled = true;
            }
            else
            {
                mCam.enabled = false;
            }
        }
    }
}
