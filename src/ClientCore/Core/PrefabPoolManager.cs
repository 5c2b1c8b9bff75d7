using System.Collections.Generic;
using Loxodon.Framework.Contexts;
using PathologicalGames;
using UnityEngine;

namespace ClientCore
{
    /// <summary>Which effect bundle an effect comes from.</summary>
    public enum EffectType
    {
        Common,
        Level,
    }

    public enum PREFAB_TYPE
    {
        PIECE,
        EFFECT,
    }

    /// <summary>The direction a splitting bee flies: up, down, right, left.</summary>
    public enum PIECE_EFFCT_TYPE
    {
        BEES_FENLIESHANG,
        BEES_FENLIEXIA,
        BEES_FENLIEYOU,
        BEES_FENLIEZUO,
    }

    /// <summary>
    /// Pools of effect and piece objects: a despawned object is kept, hidden, and given out again by
    /// the next spawn of the same prefab.
    /// </summary>
    public class PrefabPoolManager : TSingleton<PrefabPoolManager>
    {
        private readonly Dictionary<string, Transform> _prefabs = new Dictionary<string, Transform>();

        private PrefabPoolManager()
        {
        }

        private static SpawnPool Pool(PREFAB_TYPE type)
        {
            string name = type.ToString();
            return PoolManager.Pools.ContainsKey(name) ? PoolManager.Pools[name] : PoolManager.Pools.Create(name);
        }

        public void Init()
        {
            Pool(PREFAB_TYPE.EFFECT);
            Pool(PREFAB_TYPE.PIECE);
        }

        private Transform Prefab(string bundle, string path)
        {
            Transform prefab;
            if (!_prefabs.TryGetValue(path, out prefab) || prefab == null)
            {
                var bundleManager = Context.GetApplicationContext().GetService<AssetBundleManager>();
                prefab = bundleManager.GetBundle(bundle).LoadAsset<GameObject>(path).transform;
                _prefabs[path] = prefab;
            }
            return prefab;
        }

        private Transform EffectPrefab(string name, EffectType type)
        {
            string folder = type.ToString();
            return Prefab("effect/" + folder.ToLower(), "05.Effect/Prefabs/" + folder + "/" + name + ".prefab");
        }

        /// <summary>Makes count objects of the effect ahead of time.</summary>
        public void PreLoadEffect(string name, int count, EffectType type)
        {
            Transform prefab = EffectPrefab(name, type);
            var made = new List<Transform>();
            for (int i = 0; i < count; i++)
                made.Add(Pool(PREFAB_TYPE.EFFECT).Spawn(prefab));
            foreach (Transform t in made)
                Pool(PREFAB_TYPE.EFFECT).Despawn(t);
        }

        public GameObject SpawnObject(string name, PREFAB_TYPE type)
        {
            Transform prefab = type == PREFAB_TYPE.EFFECT ? EffectPrefab(name, EffectType.Common)
                : Prefab("piece/prefabs/element", "02.Piece/Prefabs/Element/" + name + ".prefab");
            return Pool(type).Spawn(prefab).gameObject;
        }

        /// <summary>Hides a pooled object for reuse; an object the pool did not give out is destroyed.</summary>
        public void DespawnObject(GameObject obj, PREFAB_TYPE type)
        {
            SpawnPool pool = Pool(type);
            if (pool.IsSpawned(obj.transform))
                pool.Despawn(obj.transform);
            else
                Object.Destroy(obj);
        }
    }
}
