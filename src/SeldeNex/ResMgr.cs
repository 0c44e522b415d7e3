/*
 * Loads assets by name from either asset bundles or the Resources folder and caches them for
 * reuse. Awake publishes the component as Instance and reads two text tables from Resources, which
 * decide which source each name comes from. Load answers from the cache at once when it can;
 * otherwise it queues one request per name. Update starts queued requests up to a concurrency cap
 * and completes finished ones, whose OnLoadResfinish stores the asset back here. An asset stack
 * records which names were loaded in each scope, so PopAssetStack can drop assets that no scope
 * still counts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SeldeNex
{
    public class ResMgr : MonoBehaviour
    {
        public static ResMgr Instance
        {
            get;
            private set;
        }

        /// <summary>
        /// 资源的字典数据
        /// </summary>
        private Dictionary<string, AbInfo> _dicAbInfoIni = new Dictionary<string, AbInfo>();

        /// <summary>
        /// Resources 字典数据
        /// </summary>
        private Dictionary<string, string> _dicResInfoIni;

        /// <summary>
        /// 资源的缓存数
        /// </summary>
        private Dictionary<string, AssetPack> _dicLoadedAssets = new Dictionary<string, AssetPack>();

        /// <summary>
        /// 加载中的资源
        /// </summary>
        private List<WWWOrResRequestBase> _listLoading = new List<WWWOrResRequestBase>();
        /// <summary>
        /// 等待加载的资源
        /// </summary>
        private List<WWWOrResRequestBase> _listWaiting = new List<WWWOrResRequestBase>();

        /// <summary>
        /// 资源栈
        /// </summary>
        public Stack<List<string>> mAssetStack = new Stack<List<string>>();

        /// <summary>
        /// 实际的最大可线程数
        /// </summary>
        private int _validProcessorCount;

        private void Awake()
        {
            Instance = this;

            //设置最大异步加载数量
            int count = Mathf.Max(1, SystemInfo.processorCount);
            // Caps concurrent loads between 1 and 8: a 4-core device gets 4 and a 12-core device
            // gets 8.
            _validProcessorCount = count > 8 ? 8 : count;

            // Both tables must be read before any Load call, because Load looks names up in them.
            LoadResIni();
            LoadAbVer();
        }
        private void Update()
        {
            for (int i = 0; i < _listLoading.Count; i++)
            {
                // Finished requests are completed before they are removed, and i-- keeps the next
                // element from being skipped after RemoveAt shifts the list.
                if (_listLoading[i].IsDone)
                {
                    LoadFinish(_listLoading[i]);
                    _listLoading.RemoveAt(i);
                    i--;
                }
            }

            // Waiting requests start in FIFO order. A synchronous Resources request finishes
            // inside DoLoad but is only completed on the next Update, because the completion loop
            // has already run this frame.
            while (_listLoading.Count < _validProcessorCount && _listWaiting.Count > 0)
            {
                WWWOrResRequestBase req = _listWaiting[0];
                _listWaiting.RemoveAt(0);
                _listLoading.Add(req);
                req.DoLoad();
            }
        }

        private void LoadFinish(WWWOrResRequestBase req)
        {
            if (req is ResRequestInfo)
            {
                LoadResFinish(req as ResRequestInfo);
            }
            else
            {
                // Every request that is not a ResRequestInfo is treated as a bundle request.
                LoadAbFinish(req as WWWRequestInfo);
            }
        }

        public void AddLoadedAsset(string assetName, AssetPack asset)
        {            
            // A later load under the same name replaces the earlier pack, and the new pack's
            // StackCount starts at zero.
            if (_dicLoadedAssets.ContainsKey(assetName))
            {
                _dicLoadedAssets[assetName] = asset;
            }
            else
            {
                _dicLoadedAssets.Add(assetName, asset);
            }
        }

        public bool IsResFileHasAsset(string assetName)
        {
            return _dicResInfoIni == null ? false : _dicResInfoIni.ContainsKey(assetName);
        }

        /// <summary>
        /// 载入各中转站初始化信息
        /// </summary>
        private void LoadResIni()
        {
            _dicResInfoIni = new Dictionary<string, string>();
            // The res table must exist in Resources, with one name=folder pair per line. For
            // example, "hero=Prefabs/Role" maps hero to "Prefabs/Role/hero", while "hero=" maps it
            // to "hero".
            var asset = Resources.Load<TextAsset>("res");
            StringReader sr = new StringReader(asset.text);
            string line = sr.ReadLine();
            // Reading stops at the first empty line; a line without '=' or a repeated name throws.
            while (!string.IsNullOrEmpty(line))
            {
                string[] strs = line.Split('=');
                string key = strs[0];
                string val = strs[1];
                val = !string.IsNullOrEmpty(val) ? val + "/" + key : key;
                _dicResInfoIni.Add(key, val); //资源名｜资源路径

                line = sr.ReadLine();
            }
            sr.Close();
        }


        private void LoadAbVer()
        {
            // The ver table lists one bundle asset per line and is read until the first empty
            // line; repeated asset names throw from Dictionary.Add.
            var asset = Resources.Load<TextAsset>("ver");
            TextReader sr = new StringReader(asset.text);
            string line = sr.ReadLine();
            while (!string.IsNullOrEmpty(line))
            {
                string[] strs = line.Split('|');
                string assetName = strs[0];
                // Each line needs at least three '|' fields; for example "a|x/|b" gives FullName
                // "x/a" and AbName "b".
                string fullName = strs[1] + strs[0];
                string abName = strs[2];
                _dicAbInfoIni.Add(assetName, new AbInfo(assetName, fullName, abName));

                line = sr.ReadLine();
            }
            sr.Close();
        }

        public Object GetPreLoadAsset(string assetName)
        {
            // Looks only in the cache and never starts a load; a name stored with a null pack is
            // removed before the error is reported.
            if (_dicLoadedAssets.ContainsKey(assetName))
            {
                AssetPack assetPack = _dicLoadedAssets[assetName];
                if (assetPack != null)
                    return assetPack.Asset;
                _dicLoadedAssets.Remove(assetName);
            }
            DebugUtil.Error(string.Format("资源 {0} 没有预加载", assetName),true);
            return null;
        }

        /// <summary>
        /// 初步判断Ab资源还是Resource资源
        /// </summary>
        /// <param name="assetName"></param>
        /// <param name="loadListener"></param>
        /// <param name="assetType"></param>
        /// <param name="isKeepInMemory"></param>
        /// <param name="isAsync"></param>
        public void Load(string assetName, Action<Object> loadListener = null, Type assetType = null, bool isKeepInMemory = false, bool isAsync = true)
        {
            // A cache hit calls the listener synchronously before Load returns. An unknown name
            // also gets null at once; every other path calls the listener later from Update.
            if (_dicLoadedAssets.ContainsKey(assetName))
            {
                AssetPack assetPack = _dicLoadedAssets[assetName];
                if (assetPack != null)
                {
                    if (loadListener != null)
                    {
                        loadListener(assetPack.Asset);
                    }
                    return;
                }
                _dicLoadedAssets.Remove(assetName);
            }
            // The GameObject default is passed only to Resources loads; bundle loads receive no
            // type.
            assetType = assetType != null ? assetType : typeof(GameObject);
            // The bundle table is checked first, so a name listed in both tables loads from its
            // bundle.
            if (_dicAbInfoIni.ContainsKey(assetName))
            {
                LoadFromAB(assetName, loadListener, isAsync, isKeepInMemory);
            }
            else if (_dicResInfoIni.ContainsKey(assetName))
            {
                LoadFromResource(assetName, loadListener, assetType, isKeepInMemory, isAsync);
            }
            else
            {
                if (loadListener != null)
                {
                    loadListener(null);
                }
                DebugUtil.Error("资源都不存在于列表中，assetName:"+assetName,true);
            }
        }

        private void LoadFromResource(string assetName, Action<Object> loadListener, Type assetType, bool isKeepInMemory, bool isAsync)
        {
            WWWOrResRequestBase req;
            // A name that is already loading or queued only gains a listener, and the later call's
            // type, keep flag and async choice are dropped.
            for (int i = 0; i < _listLoading.Count; i++)
            {
                req = _listLoading[i];
                if (req.AssetName == assetName)
                {
                    req.AddLoadListener(loadListener);
                    return;
                }
            }

            for (int j = 0; j < _listWaiting.Count; j++)
            {
                req = _listWaiting[j];
                if (req.AssetName == assetName)
                {
                    req.AddLoadListener(loadListener);
                    return;
                }
            }
            // The request uses the Resources path built by LoadResIni.
            string assetFullName = _dicResInfoIni[assetName];
            ResRequestInfo assetRequest = new ResRequestInfo(assetName, assetFullName, loadListener, assetType, isKeepInMemory, isAsync);
            _listWaiting.Add(assetRequest);
        }
        private void LoadResFinish(ResRequestInfo req)
        {
            req.OnLoadResfinish();
        }

        public AbInfo GetAbInfo(string assetName)
        {
            if (_dicAbInfoIni.ContainsKey(assetName))
            {
                return _dicAbInfoIni[assetName];
            }
            return null;
        }
        private void LoadFromAB(string assetName, Action<Object> loadListener, bool isAsync, bool isKeepInMemory)
        {
            if (!_dicAbInfoIni.ContainsKey(assetName))
            {
                if (loadListener != null)
                {
                    loadListener(null);
                }
                Debug.LogError("资源不存在Ab资源清单中：" + assetName);
                return;
            }
            WWWOrResRequestBase req;
            for (int i = 0; i < _listLoading.Count; i++)
            {
                req = _listLoading[i];
                if (req.AssetName == assetName)
                {
                    req.AddLoadListener(loadListener);
                    return;
                }
            }

            for (int j = 0; j < _listWaiting.Count; j++)
            {
                req = _listWaiting[j];
                if (req.AssetName == assetName)
                {
                    req.AddLoadListener(loadListener);
                    return;
                }
            }
            AbInfo abInfo = GetAbInfo(assetName);
			// The request is created with the bundle name from the ver table, and the requested
			// asset name is passed in along with the listener.
			WWWRequestInfo wwwRequestInfo = new WWWRequestInfo(abInfo.AbName, isKeepInMemory, isAsync);
			wwwRequestInfo.AddLoadListener(loadListener, assetName);
			_listWaiting.Add(wwwRequestInfo);
        }



        private void LoadAbFinish(WWWRequestInfo req)
        {
            req.OnLoadResfinish();
        }

        public void AddAssetToName(string assetName)
        {
            // With no scope pushed yet, a base scope is created so the name is still tracked.
            if (mAssetStack.Count == 0)
            {
                mAssetStack.Push(new List<string>());
            }
            List<string> tListTem = mAssetStack.Peek();
            tListTem.Add(assetName);
            // StackCount rises only if the asset is already cached; ResRequestInfo calls
            // AddLoadedAsset first, so its assets are counted.
            if (_dicLoadedAssets.ContainsKey(assetName)) _dicLoadedAssets[assetName].StackCount++;
        }

        /// <summary>
        /// 资源栈加1，压入当前已加载的全部资源
        /// 退回时恢复上一次的资源栈状态，从而减少了中间的消耗
        /// </summary>
		public void PushAssetStack()
		{
			// Every cached asset gains one count and is listed in the new scope; for example, A
			// loaded in the base scope has count 1 and becomes 2 here.
			List<string> tListTem = new List<string>();
			foreach (KeyValuePair<string, AssetPack> kvp in _dicLoadedAssets)
			{
				AssetPack tAssetPackTem = kvp.Value;
				tAssetPackTem.StackCount++;
				tListTem.Add(kvp.Key);
			}
			mAssetStack.Push(tListTem);
		}


        public void PopAssetStack()
        {
            if (mAssetStack.Count == 0)
            {
                return;
            }
            // Example: A has count 2 in this scope and B, loaded after the push, has 1. Popping
            // leaves A at 1, so it is kept, and B at 0, so it is unloaded unless it is kept in
            // memory.
            List<string> tListTem = mAssetStack.Pop();
            List<string> tListUnLoadTem = new List<string>();
            AssetPack tAssetPackTem;
            // All counts are lowered before anything is removed, so a name listed twice in the
            // scope is decremented twice.
            for (int i = 0; i < tListTem.Count; i++)
            {
                if (_dicLoadedAssets.TryGetValue(tListTem[i], out tAssetPackTem))
                {
                    tAssetPackTem.StackCount--;
                    if (tAssetPackTem.StackCount < 1 && !tAssetPackTem.IsKeepInMemory)
                    {
                        tListUnLoadTem.Add(tListTem[i]);
                    }
                }
            }
            for (int i = 0; i < tListUnLoadTem.Count; i++)
            {
                // The guard skips a name that was queued twice for unloading.
                if (_dicLoadedAssets.ContainsKey(tListUnLoadTem[i]))
                {
                    AssetPack packet = _dicLoadedAssets[tListUnLoadTem[i]];
                    if (packet != null)
                    {
                        packet.Asset = null;
                        packet = null;
                    }
                    _dicLoadedAssets.Remove(tListUnLoadTem[i]);
                }
            }

            GC();
        }

        public void GC()
        {
            // UnloadUnusedAssets is started without waiting for it to finish, and a full managed
            // collection follows, on every pop.
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }

        public void DeleteAsset(string assetName)
        {
            AssetPack tAssetPackTem = null;
            // Removes the asset regardless of StackCount. Scopes that still list the name are not
            // affected, because PopAssetStack skips names that are not in the cache.
            if (_dicLoadedAssets.TryGetValue(assetName, out tAssetPackTem))
            {
                if (tAssetPackTem != null)
                {
                    tAssetPackTem.Asset = null;
                    tAssetPackTem = null;
                }
                _dicLoadedAssets.Remove(assetName);
            }
        }
    }
}
