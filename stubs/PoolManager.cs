// Stand-in for PoolManager (PathologicalGames) of the Unity asset store: a SpawnPool keeps copies of
// the prefabs it holds, gives an inactive copy back on Spawn, and deactivates one on Despawn.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        /// <summary>The prefabs this pool spawns, by name.</summary>
        public List<Transform> prefabs = new List<Transform>();
        readonly List<Transform> copies = new List<Transform>();

        public Transform Spawn(string prefabName)
        {
            foreach (Transform copy in copies)
                if (copy && copy.name == prefabName && !copy.gameObject.activeSelf)
                {
                    copy.gameObject.SetActive(true);
                    return copy;
                }
            Transform prefab = prefabs.Find(p => p.name == prefabName);
            if (prefab == null)
            {
                Debug.LogError("SpawnPool " + name + " has no prefab named " + prefabName);
                return null;
            }
            Transform made = Instantiate(prefab.gameObject).transform;
            made.name = prefabName;
            made.parent = transform;
            copies.Add(made);
            return made;
        }

        public void Despawn(Transform instance)
        {
            instance.gameObject.SetActive(false);
        }
    }
}
