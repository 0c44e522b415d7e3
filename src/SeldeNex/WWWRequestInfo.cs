using System;
using System.Collections.Generic;
using AssetBundlePackage;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SeldeNex
{
    /// <summary>
    /// This request reads one asset bundle from StreamingAssets/&lt;platform&gt;/&lt;abName&gt;, through WWW
    /// when async or from the file at once, then gives each requested asset to its listeners.
    /// </summary>
    public class WWWRequestInfo : WWWOrResRequestBase
    {
        private WWW _www;
        private AssetBundle _bundle;

        //资源名 -> 监听
        private Dictionary<string, List<Action<Object>>> _dicLoadListener = new Dictionary<string, List<Action<Object>>>();
        private Dictionary<string, Object> _dicAssetLoaded = new Dictionary<string, Object>();

        public WWWRequestInfo(string abName, bool isKeepInMemory, bool isAsync)
        {
            _assetFulName = PathHelper.GetStreamingAssetsFilePath() + Utility.GetPlatformName() + "/" + abName;
            IsKeepInMemory = isKeepInMemory;
            _isAsync = isAsync;
        }

        #region WWWOrResRequestBase

        public override bool IsDone
        {
            get { return _isAsync ? _www != null && _www.isDone : _isDone; }
        }

        //第一个请求的资源
        public override Object AssetLoaded
        {
            get
            {
                Object asset;
                return AssetName != null && _dicAssetLoaded.TryGetValue(AssetName, out asset) ? asset : null;
            }
        }

        public override void DoLoad()
        {
            if (_isAsync)
            {
                _www = new WWW("file://" + _assetFulName);
            }
            else
            {
                _isDone = true;
                _bundle = AssetBundle.LoadFromFile(_assetFulName);
            }
        }

        public override void AddLoadListener(Action<Object> listener, string assetName = null)
        {
            // ResMgr adds a listener to a request already loading without the name: it is the first asset's.
            if (assetName == null) assetName = AssetName;
            if (assetName == null) return;
            if (AssetName == null) AssetName = assetName;
            List<Action<Object>> list;
            if (!_dicLoadListener.TryGetValue(assetName, out list))
            {
                list = new List<Action<Object>>();
                _dicLoadListener.Add(assetName, list);
            }
            // Same rule as ResRequestInfo: a listener already in the list is not added again.
            if (!list.Contains(listener)) list.Add(listener);
        }

        public override void OnLoadResfinish()
        {
            if (_isAsync)
            {
                if (string.IsNullOrEmpty(_www.error)) _bundle = _www.assetBundle;
                else DebugUtil.Error("Ab资源加载失败：" + _assetFulName + " " + _www.error, true);
            }
            foreach (KeyValuePair<string, List<Action<Object>>> kv in _dicLoadListener)
            {
                Object asset = null;
                if (_bundle != null)
                {
                    // The name inside the bundle is the FullName of the "ver" line.
                    AbInfo abInfo = ResMgr.Instance.GetAbInfo(kv.Key);
                    asset = _bundle.LoadAsset(abInfo != null ? abInfo.FullName : kv.Key);
                }
                _dicAssetLoaded[kv.Key] = asset;
                if (asset != null)
                {
                    ResMgr.Instance.AddLoadedAsset(kv.Key, new AssetPack(asset, IsKeepInMemory));
                    ResMgr.Instance.AddAssetToName(kv.Key);
                }
                foreach (Action<Object> action in kv.Value)
                {
                    if (action != null) action(asset);
                }
            }
            // The loaded assets stay; only the bundle itself is released.
            if (_bundle != null) _bundle.Unload(false);
        }
        #endregion WWWOrResRequestBase
    }
}
