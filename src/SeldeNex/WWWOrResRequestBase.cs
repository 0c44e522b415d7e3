using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SeldeNex
{
    /// <summary>
    /// This is the shared base of queued load requests. ResMgr polls IsDone each frame, then calls
    /// OnLoadResfinish once the request is done.
    /// </summary>
    public abstract class WWWOrResRequestBase
    {
        /// <summary>
        /// 是否全部加载完成
        /// </summary>
        public abstract bool IsDone
        {
            // For synchronous loads this becomes true inside DoLoad; for async loads it follows
            // the underlying request.
            get;
        }
        /// <summary>
        /// 已经加载完成的文件
        /// </summary>
        public abstract Object AssetLoaded
        {
            get;
        }

        /// <summary>
        /// 资源名字
        /// </summary>
        public string AssetName;

        /// <summary>
        /// 资源全名
        /// </summary>
        protected string _assetFulName;

        /// <summary>
        /// 资源的类型
        /// </summary>
        public Type AssetType;

        /// <summary>
        /// 是否保存在内存中
        /// </summary>
        public bool IsKeepInMemory = false;

        //是否异步加载
        protected bool _isAsync = false;

        //同步加载是否完成
        protected bool _isDone = false;

        /// <summary>
        /// 加载的资源（同步）
        /// </summary>
        protected Object _assetLoaded;

        /// <summary>
        /// 执行加载
        /// </summary>
        public abstract void DoLoad();

        /// <summary>
        /// 加载完成之后的通知
        /// </summary>
        public abstract void OnLoadResfinish();

        #region 监听

        /// <summary>
        /// 添加加载侦听
        /// </summary>
        /// <param name="loadListener"></param>
        public abstract void AddLoadListener(Action<Object> loadListener, string assetName = null);
        #endregion 监听
    }
}
