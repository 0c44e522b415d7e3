/*
 * Quit confirmation panel reached through a static instance, plus a list of random tip strings.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using BelteLio.Ads;

public class QuitGamePanel : MonoBehaviour
{
    private static QuitGamePanel instance;

    UnityEngine.UI.Text Desc;

    void Awake()
    {
        // The panel must start active in the scene so that Awake registers the instance and wires
        // its buttons before hiding itself. Until then, OpenPanel does nothing.
        instance = this;
        transform.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(Close);
        transform.Find("BG/Back").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(Close);
        transform.Find("BG/Quit").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(ExitGame);
        Desc = transform.Find("BG/Text").GetComponent<UnityEngine.UI.Text>();
        gameObject.SetActive(false);
    }

    public static void OpenPanel()
    {
        if (instance != null)
        {
            instance.Open();
        }
    }

    /// <summary>
    /// Open acts as a toggle: a call while the panel is shown closes it.
    /// </summary>
    private void Open()
    {
        if (gameObject.activeSelf)
        {
            Close();
            return;
        }
        gameObject.SetActive(true);
    }

    private void Close()
    {
        gameObject.SetActive(false);
    }

    private void ExitGame()
    {
        // Application.Quit has no effect inside the Unity editor.
        Application.Quit();
    }
}

public static class TipsInfo
{
    public static List<string> Tips;

    static TipsInfo()
    {
        Tips = new List<string>();
        Tips.Add("谢谢你的每一次支持");
        Tips.Add("你多玩一分钟就是多支持我们一分钟");
        Tips.Add("你多看一条广告就是多支持我们一次");
        Tips.Add("你的下载就是对我们的支持");
        Tips.Add("你的每次打开就是再一次支持");
        Tips.Add("你就是我们的上帝");
        Tips.Add("我们就是独立的程序猿");
        Tips.Add("程序猿最讨厌康熙的哪个儿子？");
        Tips.Add("程序猿最讨厌胤禩。因为他是八阿哥（bug");
        Tips.Add("面试官问：你毕业才两年，这三年工作经验是怎么来的？ 程序员答：加班。");
        Tips.Add("世界上最远的距离，是我在if里你在else里，虽然经常一起出现，但却永不结伴执行。");
        Tips.Add("前端工程师说，我去交友网站找女朋友去了。朋友问，找到了么？工程师说，找到了他们页面的一个bug。");
        Tips.Add("程序员最讨厌的四件事：写注释、写文档、别人不写注释、别人不写文档……");
        Tips.Add("我发现这个开发团队有毒");
        Tips.Add("老曹，你老啦！");
        Tips.Add("骚红，你真牛！");
        Tips.Add("小伙子，去哪了！");
        Tips.Add("人生啊，猿生啊！");
        Tips.Add("上帝啊，你可以点一下广告吗！");
    }

    public static string Desc
    {
        get
        {
            // UnityEngine.Random.Range with int arguments excludes the maximum, so the index runs
            // from 0 to Count-1. If the list is emptied, the index 0 is out of range and an
            // exception is thrown.
            return Tips[Random.Range(0, Tips.Count)];
        }
    }
}
