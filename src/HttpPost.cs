/*
 * Fetches a per-version switch value from a remote server and hands it to a callback, caching any
 * nonzero numeric reply in PlayerPrefs. "0" means no value, no network or a failed request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class HttpPost : MonoBehaviour
{
    #region 变量 
    static string url
    {
        get
        {
            return ip + gameUrl;
        }
    }
    // The setting VERSION_SWITCH_URL points this at another version-switch server.
    static string ip = System.Environment.GetEnvironmentVariable("VERSION_SWITCH_URL") ?? "http://203.0.113.10:8080/Game/game?";
    static string gameName = "name=huanletiaoyitiao_pay";
    /// <summary>
    /// Both the request query and the PlayerPrefs key include Application.version, so each app
    /// version caches its own switch value.
    /// </summary>
    static string gameUrl { get { return gameName + "&version=" + Application.version + "&" + platform; } }

    static string platform = "platform=huawei";

    #endregion

    /// <summary>
    /// 判断网络
    /// </summary>
    /// <returns></returns>
    public static bool IsNetworkReach()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>     
    /// 接口是否可用     
    /// </summary>  
    public void GetVersionSwitch(System.Action<string> callback)
    {
        // A stored value from an earlier successful request skips the network entirely.
        var value= PlayerPrefs.GetString(gameUrl,"0");
        if (value!="0")
        {
            callback(value);
            return;
        }
        if (IsNetworkReach())
        {
            // The callback runs later, when the coroutine finishes, so this component's GameObject
            // must stay active until then.
            StartCoroutine(SendGet(url, callback));
            Debug.Log(url);
        }
        else
        {
            Debug.Log("网络不可用");
            callback("0");
        }
    }

    IEnumerator SendGet(string _url, System.Action<string> callback)
    {
        Debug.Log("SendGet");
        WWW getData = new WWW(_url);
        yield return getData;
        if (getData.error != null)
        {
            Debug.Log(getData.error);
            callback("0");
        }
        else
        {

            int switchValue = 0;
            // Only a nonzero integer reply is cached, so zero or non-numeric text is fetched again
            // next time, though the raw text still reaches the callback.
            if (int.TryParse(getData.text,out switchValue)) 
            {
                if (switchValue!=0)
                {
                    PlayerPrefs.SetString(gameUrl, getData.text);
                }
            }
            callback(getData.text);
            Debug.Log(getData.text);
        }
    }

    /// <summary>
    /// Sends the form and only logs the error or the reply text; nothing is reported back to a
    /// caller.
    /// </summary>
    IEnumerator SendPost(string _url, WWWForm _wForm)
    {
        WWW postData = new WWW(_url, _wForm);
        yield return postData;
        if (postData.error != null)
        {
            Debug.Log(postData.error);

        }
        else
        {
            Debug.Log(postData.text);
        }
    }


}
