using EndlessCarChase;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// ECC玩家控制器
/// </summary>
public class ECCPlayerController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    #region Field and Attribute
    /// <summary>
    /// ECC游戏控制器
    /// </summary>
    public ECCGameController gameController;
    //自定义的延时
    public float Ping;
    /// <summary>
    /// Becomes true on pointer down and false on pointer up.
    /// </summary>
    private bool IsStart;
    //上一次触发操作的时间
    private float LastTime;
    private float steering=0;
    public bool isLeft;
    #endregion
    #region Unity lifecycle
    private void Update()
    {
        // Steering only ramps after the button has been held longer than Ping seconds.
        if (IsStart && Time.time - LastTime > Ping)
        {
            if (isLeft)
            {
                // Clamping first drops leftover steering from the other side, for example +0.7
                // becomes 0. The value then reaches -1 after about one second of holding.
                steering = Mathf.Clamp(steering, -1, 0);
                steering -= Time.deltaTime;
            }
            else
            {
                steering = Mathf.Clamp(steering, 0, 1);
                steering += Time.deltaTime;
            }

            

            gameController.btnRotate = steering;
            Debug.Log("长按");

        }
    }

    #endregion
    # region EventSystem
    /// <summary>
    /// 按下按钮时调用
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData)
    {
       
        LongPress(true);
        Debug.Log("按下");

    }

    /// <summary>
    /// 按钮抬起时调用
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerUp(PointerEventData eventData)
    {

        LongPress(false);
        // btnRotate drops to zero at once, but steering is kept, so a new press on the same side resumes
        // from the earlier strength.
        gameController.btnRotate = 0;

        //强制归零

        Debug.Log("抬起");



    }
    #endregion

    public void LongPress(bool bStart)
    {
        //转换条件
        IsStart = bStart;
        //记录当前时间戳
        LastTime = Time.time;
    }
}
