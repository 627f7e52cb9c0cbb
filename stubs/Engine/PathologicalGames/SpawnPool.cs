// Stand-in for PoolManager's SpawnPool: reuses despawned instances of a prefab, else instantiates one.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        private readonly Dictionary<GameObject, List<Transform>> _free = new Dictionary<GameObject, List<Transform>>();
        private readonly Dictionary<Transform, GameObject> _prefabOf = new Dictionary<Transform, GameObject>();
        private readonly HashSet<Transform> _spawned = new HashSet<Transform>();

        // Places the instance, parents it under the pool and activates it (its OnEnable runs).
        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
        {
            Transform instance = null;
            List<Transform> free;
            if (_free.TryGetValue(prefab, out free))
            {
                // Skip instances destroyed while despawned.
                while (instance == null && free.Count > 0)
                {
                    instance = free[free.Count - 1];
                    free.RemoveAt(free.Count - 1);
                }
            }
            if (instance == null)
            {
                instance = Instantiate(prefab, pos, rot).transform;
                // Each instance gets its own name: the clone's name and a serial, e.g. "E4(Clone)002".
                instance.name += (_prefabOf.Values.Count(p => p == prefab) + 1).ToString("000");
                _prefabOf[instance] = prefab;
            }
            instance.position = pos;
            instance.rotation = rot;
            instance.SetParent(transform);
            _spawned.Add(instance);
            instance.gameObject.SetActive(true);
            return instance;
        }

        // Deactivates the instance (its OnDisable runs, its coroutines stop) and frees it for reuse.
        public void Despawn(Transform instance)
        {
            if (!_spawned.Remove(instance))
            {
                return;
            }
            instance.gameObject.SetActive(false);
            GameObject prefab = _prefabOf[instance];
            if (!_free.ContainsKey(prefab))
            {
                _free[prefab] = new List<Transform>();
            }
            _free[prefab].Add(instance);
        }

        public bool IsSpawned(Transform instance)
        {
            return _spawned.Contains(instance);
        }

        public void DespawnAll()
        {
            foreach (Transform instance in new List<Transform>(_spawned))
            {
                Despawn(instance);
            }
        }
    }
}
