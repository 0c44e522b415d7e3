/*
 * Keeps one PrefabPool per component type, all sharing one parent Transform and one MonoBehaviour
 * that runs their setup coroutines. Pools are keyed by the exact type argument, so a call made
 * through a base type finds no pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SeldeNex
{
    public class SimplePool
    {
        /// <summary>
        /// 对象池的父对象
        /// </summary>
        protected Transform _parent;
        /// <summary>
        /// 键：预设类型，值：预设池
        /// </summary>
        protected Dictionary<Type, PrefabPool> _dicPrefab = new Dictionary<Type, PrefabPool>();

        public MonoBehaviour Mgr = null;

        public SimplePool(MonoBehaviour mgr, Transform parent)
        {
            Mgr = mgr;
            _parent = parent;
        }

        /// <summary>
        /// 创建某个类型的对象池
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pre">预设</param>
        /// <param name="defaultCreateNum">默认创建数量</param>
        /// <param name="minCount">最小数量，小于这个值时，会继续生成新的对象</param>
        /// <param name="createInterval">创建间隔时间</param>
        public virtual void CreatePool<T>(T pre, Action createFinish = null, int defaultCreateNum = 10, int minCount = 1, float createInterval = 0.05f) where T : Component, IPool
        {
            // A second pool for the same type only logs; the existing pool and its prefab stay as
            // they are.
            if (_dicPrefab.ContainsKey(typeof(T)))
            {
                DebugUtil.Error("当前已经有一个对象池：" + typeof(T), true);
            }
            else
            {
                PrefabPool pool = new PrefabPool(this,_parent);
                // StartCoroutine runs Init up to its first yield at once, so the first instance,
                // if any, is created before CreatePool returns. The pool can be used before
                // prewarming ends, because Get creates instances on demand.
                Mgr.StartCoroutine(pool.Init(pre, createFinish, defaultCreateNum, minCount, createInterval));
                _dicPrefab.Add(typeof(T), pool);
            }
        }
        /// <summary>
        /// 摧毁某个对象池
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public virtual void DestroyPool<T>()
        {
            if (_dicPrefab.ContainsKey(typeof(T)))
            {
                PrefabPool pool = _dicPrefab[typeof(T)];

                // The pool is removed from the table before teardown, so no lookup can return a
                // pool that is being destroyed.
                _dicPrefab.Remove(typeof(T));

                pool.OnDestroy();
                pool = null;
            }
        }
        /// <summary>
        /// 取得一个对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public virtual T GetGo<T>() where T : Component, IPool
        {
            PrefabPool pool = null;
            _dicPrefab.TryGetValue(typeof(T), out pool);
            if (pool != null)
            {
                return pool.Get() as T;
            }
            // Without a pool for T the result is null.
            return null;
        }

        /// <summary>
        /// 还回一个对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pre"></param>
        public virtual void ReturnGo<T>(T pre) where T : Component, IPool
        {
            if (pre == null)
            {
                return;
            }
            PrefabPool pool = null;
            _dicPrefab.TryGetValue(typeof(T), out pool);
            // An object whose type has no pool is left as it is, still active and not pooled.
            if (pool != null)
            {
                pool.Return<T>(pre);
            }
        }

        public virtual void Delete<T>(T pre) where T : Component, IPool
        {
            if (pre == null)
            {
                return;
            }
            PrefabPool pool = null;
            _dicPrefab.TryGetValue(typeof(T), out pool);
            if (pool != null)
            {
                // Forwards to PrefabPool.Delete, which only finds idle instances.
                pool.Delete(pre);
            }
        }

        /// <summary>
        /// 销毁对象池管理器
        /// </summary>
        public void OnDestroy()
        {
            foreach (var pool in _dicPrefab.Values)
            {
                if (Mgr != null)
                {
                    // StopAllCoroutines halts every coroutine on Mgr, including ones not started
                    // by a pool, and runs once per pool.
                    Mgr.StopAllCoroutines();
                }
                pool.OnDestroy();
            }
            _dicPrefab.Clear();
        }
    }
}
