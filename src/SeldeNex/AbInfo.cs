namespace SeldeNex
{
    /// <summary>
    /// Each entry is built from one line of the "ver" list: asset name, path prefix and the bundle
    /// name to read.
    /// </summary>
    public class AbInfo
    {
        public string AssetName; //AB 资源名字
        public string FullName;//AB 资源首路径 + 名字
        public string AbName; // AB 实际读取名字

        public AbInfo(string assetName,string fullName,string abName)
        {
            AssetName = assetName;
            FullName = fullName;
            AbName = abName;
        }
    }
}
