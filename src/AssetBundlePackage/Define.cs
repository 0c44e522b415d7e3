/*
 * Holds shared constants: a base HTTP address for resources, the two MD5 table file names and an
 * environment directory name.
 */
using UnityEngine;

namespace AssetBundlePackage
{
    public class Define
    {
        public const string HttpServerDirectiory = "http://203.0.113.10/res/";

        //MD5配置表文件名
        public const string ConfigTableMd5FileName = "md5ConfigTable.dat";
        public const string AbAssetMd5FileName = "md5AbAsset.dat";

        //客户端服务信息区分目录。非空标识为客户端本地服务器文件服务
        public const string EnvDir = "YF";
    }
}
