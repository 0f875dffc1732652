/*
 * Spawns pooled HitEffect objects from this GameObject's SpawnPool, pins each to a given parent,
 * and records them so reset can despawn them together. Awake must run first to set the pool and
 * instance.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class HitEffectSpawnPoolManager : MonoBehaviour
{
	public static HitEffectSpawnPoolManager instance;
	private SpawnPool hitEffectSpawnPool;

	List<Transform> listCurrent = new List<Transform> ();

	void Awake ()
	{
		instance = this;
		hitEffectSpawnPool = GetComponent<SpawnPool> ();
	}

	public void InitEffect (Transform parent, Vector3 pos)
	{
		Transform effect = hitEffectSpawnPool.Spawn ("HitEffect");

		effect.position = pos;
		effect.parent = parent;
		// Keeps pos's x and y in parent space but fixes z at a small offset.
		effect.localPosition = 
			new Vector3 (effect.localPosition.x, effect.localPosition.y, - 0.003f);
		effect.localEulerAngles = new Vector3 (-90, 0, 0);
		listCurrent.Add (effect);

	}

	public void reset ()
	{
		if (listCurrent.Count == 0)
			return;
	
		for (int i = 0; i < listCurrent.Count; i++) {
			listCurrent [i].parent = transform;
			hitEffectSpawnPool.Despawn (listCurrent [i]);
		}

		listCurrent.Clear ();
	}
	
}
