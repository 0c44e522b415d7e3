using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tools : MonoBehaviour
{
    public static List<string> Msg = new List<string>();

    public static bool isBug = false;

    Text data;

    public Font font;

    public static void AddMsg(string msg)
    {
        if (isBug == false)
            return;

        Msg.Add(msg);
    }

    /// <summary>
    /// 有消息就打印出来
    /// </summary>
    void Update()
    {
        if (Msg.Count > 0 && isBug == true)
        {
            if (data == null)
            {
                data = new GameObject().AddComponent<Text>();
                data.font = font;
                data.color = Color.black;
                data.fontSize = 60;
                data.transform.SetParent(GameObject.Find("GamesBoxHall").transform);
                data.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
                data.transform.GetComponent<RectTransform>().sizeDelta = new Vector3(Screen.width, Screen.height);
                data.raycastTarget = false;
            }
            data.text += Msg[0] + "\n";

            Msg.RemoveAt(0);
        }
    }
}
