using UnityEngine;

/// <summary>
/// Plays the arch's move (by moveBy over duration seconds) from its start, or backwards from its end.
/// </summary>
public class MovingArchScript : MonoBehaviour
{
    public Vector3 moveBy = new Vector3(0, 3, 0);
    public float duration = 1f;

    Vector3 startPos;
    float progress;     // 0 at the start position, 1 moved
    float direction;    // 1 forward, -1 reverse, 0 still

    void Awake()
    {
        startPos = transform.localPosition;
    }

    void Update()
    {
        if (direction == 0) return;
        progress = Mathf.Clamp(progress + direction * Time.deltaTime / duration, 0, 1);
        transform.localPosition = Vector3.Lerp(startPos, startPos + moveBy, progress);
        if (progress == 0 || progress == 1) direction = 0;
    }

    public void playAnimation()
    {
        progress = 0;
        direction = 1;
    }

    public void playAnimationReverse()
    {
        progress = 1;
        direction = -1;
    }
}
