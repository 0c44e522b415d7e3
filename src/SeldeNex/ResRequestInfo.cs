/*
 * A queued load of one asset from the Resources folder, done either asynchronously through
 * Resources.LoadAsync or synchronously through Resources.Load. ResMgr calls DoLoad when a slot
 * frees up, polls IsDone each frame and then calls OnLoadResfinish, which caches the asset and
 * notifies every listener.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SeldeNex
{
    public class ResRequestInfo : WWWOrResRequestBase
    {
        private ResourceRequest _request;

        private List<Action<UnityEngine.Object>> _listLoadListener = new List<Action<UnityEngine.Object>>();

        public ResRequestInfo(string assetName, string assetFullName, Action<UnityEngine.Object> loadListener, Type assetType, bool isKeepInMemory, bool isAsync)
        {
            AssetName = assetName;
            _assetFulName = assetFullName;
            AddLoadListener(loadListener);
            AssetType = assetType;
            IsKeepInMemory = isKeepInMemory;
            _isAsync = isAsync;
        }

        #region WWWOrResRequestBase

        //属性
        public override bool IsDone
        {
            get
            {
                // An async request reports not done until DoLoad has created the ResourceRequest.
                if (_isAsync)
                {
                    return _request != null && _request.isDone;
                }
                else
                {
                    return _isDone;
                }
            }
        }

        public override Object AssetLoaded
        {
            get
            {
                if (_isAsync)
                {
                    if (_request != null)
                    {
                        return _request.asset;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return _assetLoaded;
                }
            }
        }


        public override void DoLoad()
        {
            if (_isAsync)
            {
                _request = Resources.LoadAsync(_assetFulName, AssetType);
            }
            else
            {
                // The request is marked done before loading, but the result still reaches
                // listeners only when ResMgr next polls IsDone.
                _isDone = true;
                _assetLoaded = Resources.Load(_assetFulName, AssetType);
            }
        }

        public override void AddLoadListener(Action<UnityEngine.Object> listener, string assetName = null)
        {
            if (_listLoadListener != null)
            {
                // Adding the same delegate twice keeps a single copy; the assetName argument is
                // ignored here.
                if (!_listLoadListener.Contains(listener))
                {
                    _listLoadListener.Add(listener);
                }
            }
        }

        public override void OnLoadResfinish()
        {
            // A missing asset is not cached, but listeners are still called, with null.
            if (AssetLoaded != null)
            {
                AssetPack packet = new AssetPack(AssetLoaded, IsKeepInMemory);
                ResMgr.Instance.AddLoadedAsset(AssetName, packet);
                // AddLoadedAsset must come first so that AddAssetToName finds the pack and raises
                // its count to 1.
                ResMgr.Instance.AddAssetToName(AssetName);
            }
            //开始调用
            for (int i = 0; i < _listLoadListener.Count; i++)
            {
                // Listeners run in the order they were added; null ones, such as from a Load call
                // without a callback, are skipped.
                Action<UnityEngine.Object> action = _listLoadListener[i];
                if (action != null)
                {
                    action(AssetLoaded);
                }
            }
        }
        #endregion WWWOrResRequestBase
    }
}
