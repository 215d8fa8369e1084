// Replacement for the Lean Pool package's LeanPool component, which no registry serves: it keeps
// despawned clones of its prefab and reactivates them before it instantiates new ones.
using System.Collections.Generic;
using UnityEngine;

namespace Lean
{
    public class LeanPool : MonoBehaviour
    {
        static readonly Dictionary<GameObject, LeanPool> poolsByPrefab = new Dictionary<GameObject, LeanPool>();
        static readonly Dictionary<GameObject, LeanPool> poolsByClone = new Dictionary<GameObject, LeanPool>();

        public GameObject Prefab;
        readonly List<GameObject> cache = new List<GameObject>();

        public GameObject FastSpawn(Vector3 position)
        {
            GameObject clone;
            if (cache.Count > 0)
            {
                clone = cache[cache.Count - 1];
                cache.RemoveAt(cache.Count - 1);
            }
            else
                clone = Instantiate(Prefab);
            clone.transform.position = position;
            clone.SetActive(true);
            clone.SendMessage("OnSpawn");
            return clone;
        }

        public void FastDespawn(GameObject clone)
        {
            if (clone == null)
                return;
            clone.SendMessage("OnDespawn");
            clone.SetActive(false);
            cache.Add(clone);
        }

        // Uses the pool of that prefab, made when first needed.
        public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
        {
            if (!poolsByPrefab.TryGetValue(prefab, out LeanPool pool) || pool == null)
            {
                pool = poolsByPrefab[prefab] = new GameObject(prefab.name + " Pool").AddComponent<LeanPool>();
                pool.Prefab = prefab;
            }
            GameObject clone = pool.FastSpawn(position);
            clone.transform.rotation = rotation;
            poolsByClone[clone] = pool;
            return clone;
        }

        public static void Despawn(GameObject clone)
        {
            if (clone != null && poolsByClone.TryGetValue(clone, out LeanPool pool))
                pool.FastDespawn(clone);
        }
    }
}
