using UnityEngine;

public class PathHelper
{
    /// <summary>
    /// MD5配置表文件名
    /// </summary>
    public const string ConfigTableMd5FileName = "md5ConfigTable.dat";

    //配置表目录
    public const string ConfigTableDirectory = "AbConfig/";

    //Prefab目录
    public const string PrefabDirectory = "StreamingAssets/ConfigData/";

    public static string GetStreamingAssetsFilePath()
    {
        // Returns the plain path with a trailing slash on every platform.
        return Application.streamingAssetsPath + "/";
    }

    /// <summary>
    /// Android平台必须为"file://"开头，这是Unity中对路径表达的要求，否则由Unity释放的StreamingAssets文件夹下的文件将无法读取；
    /// </summary>
    public static string GetStreamingAssetsPath()
    {
        //主要是因为在安卓中，都是文件压缩后。从 jar 解压到安卓的 sdcard（手机空间）不是内存。
        if (Application.isEditor)
        {
            // Only the editor branch adds the URL scheme; a player build gets the same string as
            // GetStreamingAssetsFilePath.
            return "file://" + Application.streamingAssetsPath + "/";
        }
        else
        {
            return Application.streamingAssetsPath + "/";
        }
    }
}
