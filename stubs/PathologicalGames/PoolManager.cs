// Stand-in for PoolManager (PathologicalGames): named pools of reusable instances. A pool is an
// object of the scene; Spawn instantiates a prefab or reuses one of its despawned instances and
// activates it, Despawn deactivates an instance and keeps it under the pool for reuse. Host.Reset
// clears the pools.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        static readonly SpawnPoolsDict pools = new SpawnPoolsDict();

        static PoolManager()
        {
            Host.ResetHooks += pools.Clear;
        }

        /// <summary>Every pool, by name.</summary>
        public static SpawnPoolsDict Pools { get { return pools; } }
    }

    /// <summary>The pools by name.</summary>
    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> byName = new Dictionary<string, SpawnPool>();

        internal SpawnPoolsDict() { }

        /// <summary>Makes a pool: an object named "NAMEPool" carrying it. A name already taken gives the existing pool.</summary>
        public SpawnPool Create(string poolName)
        {
            SpawnPool existing;
            if (byName.TryGetValue(poolName, out existing) && existing != null)
            {
                Debug.LogError("PoolManager: a pool named " + poolName + " exists already");
                return existing;
            }
            var go = new GameObject(poolName + "Pool");
            SpawnPool pool = go.AddComponent<SpawnPool>();
            pool.poolName = poolName;
            byName[poolName] = pool;
            return pool;
        }

        public bool ContainsKey(string poolName)
        {
            SpawnPool pool;
            return byName.TryGetValue(poolName, out pool) && pool != null;
        }

        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                if (!byName.TryGetValue(poolName, out pool) || pool == null)
                    throw new KeyNotFoundException("PoolManager: no pool named " + poolName);
                return pool;
            }
        }

        internal void Remove(SpawnPool pool)
        {
            SpawnPool current;
            if (pool.poolName != null && byName.TryGetValue(pool.poolName, out current) && ReferenceEquals(current, pool))
                byName.Remove(pool.poolName);
        }

        internal void Clear() { byName.Clear(); }
    }

    /// <summary>Instances of prefabs, spawned (in use) or despawned (kept inactive for reuse).</summary>
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = string.Empty;

        // Keyed by reference: the engine's == treats every destroyed object as equal.
        readonly HashSet<Transform> spawned = new HashSet<Transform>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>(ReferenceEqualityComparer.Instance);

        /// <summary>An active instance of the prefab under this pool.</summary>
        public Transform Spawn(Transform prefab) { return Spawn(prefab, transform); }

        /// <summary>An active instance of the prefab under the parent: a despawned one if there is one, else a new one.</summary>
        public Transform Spawn(Transform prefab, Transform parent)
        {
            if (prefab == null)
            {
                Debug.LogError("SpawnPool " + poolName + ": no prefab to spawn");
                return null;
            }
            Transform instance = TakeDespawned(prefab);
            if (instance == null)
            {
                instance = Object.Instantiate(prefab, parent);
                prefabOf[instance] = prefab;
            }
            else
            {
                instance.SetParent(parent, false);
                instance.localPosition = prefab.localPosition;
                instance.localRotation = prefab.localRotation;
                instance.localScale = prefab.localScale;
            }
            spawned.Add(instance);
            instance.gameObject.SetActive(true);
            return instance;
        }

        Transform TakeDespawned(Transform prefab)
        {
            List<Transform> list;
            if (!despawned.TryGetValue(prefab, out list)) return null;
            list.RemoveAll(t => t == null);
            if (list.Count == 0) return null;
            Transform instance = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            return instance;
        }

        /// <summary>Deactivates a spawned instance and keeps it under the pool for reuse.</summary>
        public void Despawn(Transform instance)
        {
            if (instance == null || !spawned.Remove(instance))
            {
                Debug.LogWarning("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
                return;
            }
            instance.gameObject.SetActive(false);
            instance.SetParent(transform, false);
            Transform prefab = prefabOf[instance];
            List<Transform> list;
            if (!despawned.TryGetValue(prefab, out list)) despawned[prefab] = list = new List<Transform>();
            list.Add(instance);
        }

        /// <summary>Whether the instance is spawned (in use) from this pool.</summary>
        public bool IsSpawned(Transform instance)
        {
            return instance != null && spawned.Contains(instance);
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }
    }
}
