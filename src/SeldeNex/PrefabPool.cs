/*
 * Pools inactive copies of one prefab component under a given parent Transform. Init is a
 * coroutine that creates a starting batch, one instance per interval, and then calls the finish
 * callback. Get hands out the oldest idle instance, creating one on demand when the idle count is
 * at or below the minimum, and Return puts an instance back at the end of the idle list. Instances
 * receive their manager and pool through OnCreate and are notified through OnUse and OnDelete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SeldeNex
{
    public class PrefabPool
    {
        /// <summary>
        /// 父对象
        /// </summary>
        private Transform _transParent;
        /// <summary>
        /// 池最少需要维持多少个 GameObject
        /// </summary>
        private int _minCount;
        /// <summary>
        /// 存储的预设
        /// </summary>
        private IPool _prefab;
        /// <summary>
        /// 存储未使用的 GameObject
        /// </summary>
        private List<IPool> _stackPrefabPools = new List<IPool>();


        /// <summary>
        /// Seconds to wait between prewarm creations in Init.
        /// </summary>
        private float _createInterval = 0;

        private Action _createFinish;
        
        private SimplePool _poolMgr;
        
        public PrefabPool(SimplePool simplePool,Transform parent)
        {
            _poolMgr = simplePool;
            _transParent = parent;
        }




        /// <summary>
        /// 初始化
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pre">预设</param>
        /// <param name="defaultCreateNum">默认创建数量</param>
        /// <param name="minCount">最小数量，小于这个值时，会继续生成新的对象</param>
        /// <param name="createInterval">创建间隔时间</param>
        public IEnumerator Init<T>(T pre, Action createFinish, int defaultCreateNum = 10, int minCount = 1, float createInterval = 0.05f) where T : Component, IPool
        {
            _createFinish = createFinish;
            _minCount = minCount;
            _createInterval = createInterval;

            //设置预设
            _prefab = pre.GetComponent<IPool>();
            //首先创建默认数量

            for (int i = 0; i < defaultCreateNum; i++)
            {
                CreateGo();
                // With the defaults, 10 creations at 0.05 s each take about half a second before
                // createFinish runs.
                yield return new WaitForSeconds(_createInterval);
            }
            if (_createFinish != null)
            {
                _createFinish();
            }
        }

        private IPool CreateGo()
        {
            //没有设置父节点直接报错
            if (_transParent == null)
            {
                DebugUtil.Error("创建对象失败,父对象为空不能创建", true);
                return null;
            }

            //没有预设则报错
            if (_prefab == null)
            {
                DebugUtil.Error("创建对象失败,原对象是空", true);
                return null;
            }

            //初始化对象
            Component go = GameObject.Instantiate(_prefab as Component);
            IPool prefabPool = go as IPool;

            go.gameObject.SetActive(false);
            go.transform.SetParent(_transParent);

            prefabPool.OnCreate(_poolMgr,this);
            //加入对象池
            _stackPrefabPools.Add(prefabPool);
            //返回
            return prefabPool;
        }

        /// <summary>
        /// 还回对象
        /// </summary>
        /// <param name="pre"></param>
        public void Return<T>(T pre) where T : Component, IPool
        {
            pre.OnDelete();
            pre.gameObject.SetActive(false);
            pre.transform.SetParent(_transParent);
            // There is no duplicate check, so returning an instance twice puts it in the idle list
            // twice.
            _stackPrefabPools.Add(pre);
        }
        /// <summary>
        /// 取得对象
        /// </summary>
        public IPool Get()
        {
            //取得对象
            IPool prefabPool = null;
            // At least _minCount instances stay idle; for example, with minCount 1 and idle list
            // [A, B], A is taken and [B] remains.
            if (_stackPrefabPools.Count > _minCount)
            {
                prefabPool = _stackPrefabPools[0];
                _stackPrefabPools.RemoveAt(0);
            }

            //如果不够继续创建
            if (prefabPool == null)
            {
                // The new instance goes to the end of the list, but index 0 is taken. For example,
                // idle [A] with minCount 1 becomes [A, B], A is handed out and [B] remains.
                CreateGo();
                prefabPool = _stackPrefabPools[0];
                _stackPrefabPools.RemoveAt(0);
            }
            if (prefabPool != null)
            {
                prefabPool.OnUse();
            }
            return prefabPool;
        }

        public void Delete(IPool pre)
        {
            // Only idle instances are searched, so an instance currently handed out is not found.
            // The GameObject is not destroyed here; it is only dropped from the list after
            // OnDelete.
            for (int i = 0; i < _stackPrefabPools.Count; i++)
            {
                if (_stackPrefabPools[i] == pre)
                {
                    _stackPrefabPools[i].OnDelete();
                    _stackPrefabPools.RemoveAt(i);
                    break;
                }
            }
        }

        public void OnDestroy()
        {
            if (_transParent != null)
            {
                // Destroying the parent also destroys every child instance under it.
                GameObject.Destroy(_transParent.gameObject);
            }

            if (_prefab != null)
            {
                _prefab = null;
            }

            if (_stackPrefabPools != null)
            {
                _stackPrefabPools.Clear();
                _stackPrefabPools = null;
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
            }

            _poolMgr = null;
        }
    }
}
