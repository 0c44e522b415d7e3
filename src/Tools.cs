/*
 * Collects debug messages in a static list while isDebug is true and shows them on screen, one per
 * frame. AddMsg drops messages when debugging is off. Update builds a Text under GamesBoxHall the
 * first time it is needed and appends the oldest queued message, so five queued messages appear
 * over five frames.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tools : MonoBehaviour
{
    public static List<string> Msg = new List<string>();

    public static bool isDebug = false;

    Text debugText;

    public Font font;

    public static void AddMsg(string msg)
    {
        if (isDebug == false)
            return;

        Msg.Add(msg);
    }

    /// <summary>
    /// 有消息就打印出来
    /// </summary>
    void Update()
    {
        if (Msg.Count > 0 && isDebug == true)
        {
            if (debugText == null)
            {
                // Created only once, at the first message. After that, the text keeps growing with
                // each appended line.
                debugText = new GameObject().AddComponent<Text>();
                debugText.font = font;
                debugText.color = Color.black;
                debugText.fontSize = 60;
                debugText.transform.SetParent(GameObject.Find("GamesBoxHall").transform);
                debugText.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
                debugText.transform.GetComponent<RectTransform>().sizeDelta = new Vector3(Screen.width, Screen.height);
                // Not a raycast target, so the full-screen text doesn't block clicks on the UI
                // beneath it.
                debugText.raycastTarget = false;
            }
            debugText.text += Msg[0] + "\n";

            Msg.RemoveAt(0);
        }
    }
}
