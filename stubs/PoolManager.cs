// Stand-in for PoolManager (PathologicalGames): named pools that keep despawned instances for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        internal readonly Dictionary<string, SpawnPool> m_pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName] => m_pools[poolName];

        /// <summary>Host: a pool whose instances live under a scene object of that name.</summary>
        public SpawnPool Create(string poolName) => m_pools[poolName] = new SpawnPool(poolName);
    }

    public class SpawnPool
    {
        readonly GameObject m_group;
        readonly Dictionary<string, GameObject> m_prefabs = new Dictionary<string, GameObject>();
        readonly Dictionary<Transform, string> m_instances = new Dictionary<Transform, string>();
        readonly List<Transform> m_despawned = new List<Transform>();

        internal SpawnPool(string poolName) => m_group = new GameObject(poolName);

        /// <summary>Host: a prefab the pool can spawn, by its name.</summary>
        public void AddPrefab(GameObject prefab) => m_prefabs[prefab.name] = prefab;

        public Transform Spawn(string prefabName)
        {
            Transform instance = m_despawned.Find(t => t && m_instances[t] == prefabName);
            if (instance != null) m_despawned.Remove(instance);
            else
            {
                instance = Object.Instantiate(m_prefabs[prefabName]).transform;
                instance.SetParent(m_group.transform);
                m_instances[instance] = prefabName;
            }
            // Here no OnSpawned message is sent to the instance, unlike PoolManager's SpawnPool,
            // which sends one when it spawns.
            instance.gameObject.SetActive(true);
            return instance;
        }

        public void Despawn(Transform instance)
        {
            instance.gameObject.SetActive(false);
            m_despawned.Add(instance);
        }
    }
}
