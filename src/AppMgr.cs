/*
 * Stores the two Unity resource roots captured in Awake and exposes them as file URLs, so loaders
 * can use the bundled streaming assets path and the writable persistent data path in the same way.
 */
using UnityEngine;

public class AppMgr : SeldeNex.EventNode
{
    public static AppMgr Instance { get; private set; }
    private string _innerResPath = string.Empty;
    private string _externalResPath = string.Empty;

    public string InnerResPathUrl
    {
        get
        {
            // On Android the streaming assets path already carries its jar:file:// scheme.
            return _innerResPath.Contains("://") ? _innerResPath : "file://" + _innerResPath;
        }
    }
    public string ExternalResPathUrl
    {
        get
        {
            return "file://" + _externalResPath;
        }
    }

    void Awake()
    {
        Instance = this;
        _innerResPath = Application.streamingAssetsPath;
        _externalResPath = Application.persistentDataPath;
    }
}
