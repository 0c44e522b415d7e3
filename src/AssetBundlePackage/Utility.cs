/*
 * Static helpers for the asset bundle code: they map a Unity runtime platform to a short folder
 * name and hash a file on disk into a lowercase hex MD5 string.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

namespace AssetBundlePackage
{
    /// <summary>
    /// 一些通用的辅助函数。
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// 取得平台名 StandaloneWindows文件夹没有重定向
        /// </summary>
        public static string GetPlatformName()
        {
            // In the editor, Application.platform reports an editor value that none of the cases
            // below match, so the result there is null.
            return GetPlatformForAssetBundles(Application.platform);
        }

        public static string GetPlatformForAssetBundles(RuntimePlatform platform)
        {
            switch (platform)
            {
                case RuntimePlatform.Android:
                    return "android";
                case RuntimePlatform.IPhonePlayer:
                    return "ios";
                case RuntimePlatform.WebGLPlayer:
                    return "webGL";
                case RuntimePlatform.WindowsPlayer:
                    return "win";
                case RuntimePlatform.OSXPlayer:
                    return "mac";
            }
            // Any platform not listed above, editor platforms included, yields null, so paths
            // built from this value need a null check.
            return null;
        }


        /// <summary>
        /// 计算文件的 MD5 值
        /// </summary>
        public static string Md5file(string file)
        {
            try
            {
                // FileMode.Open throws when the file is missing, and the catch below rewraps that
                // error with only its message, so the original exception type is lost.
                FileStream fs = new FileStream(file, FileMode.Open);
                System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(fs);
                fs.Close();

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    // Each of the 16 hash bytes becomes two lowercase hex digits, which gives a
                    // 32-character string.
                    sb.Append(retVal[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception("md5file() fail, error:" + ex.Message);
            }
        }
    }
}
