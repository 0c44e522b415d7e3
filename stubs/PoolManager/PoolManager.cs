// Stand-in for Path-o-logical's PoolManager (PathologicalGames): SpawnPool components register by name in
// PoolManager.Pools; Despawn deactivates an instance.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();

        static PoolManager() { EngineHost.Resetting += Pools.Clear; }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = string.Empty; // empty: the GameObject's name

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name;
            PoolManager.Pools[poolName] = this;
        }

        void OnDestroy()
        {
            if (PoolManager.Pools.TryGetValue(poolName, out SpawnPool pool) && pool == this) PoolManager.Pools.Remove(poolName);
        }

        public void Despawn(Transform instance)
        {
            instance.gameObject.SetActive(false);
        }
    }

    // Only named by EndlessCarChase/ECCObstacle.cs (a field it never uses).
    public class PrefabPool { }
}
