// Stand-in for PathologicalGames PoolManager: SpawnPools registered by name reuse despawned
// instances of a prefab or Instantiate new ones.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
	/// <summary>
	/// Pools register in a static dictionary by name; a pool reuses a despawned instance of a
	/// prefab, turning it back on, or instantiates a new one under itself.
	/// </summary>
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict : Dictionary<string, SpawnPool> { }

	public class PrefabPool
	{
		public Transform prefab;
		public int preloadAmount = 1;
		public bool limitInstances, limitFIFO, cullDespawned;
		/// <summary>
		/// The cull settings do nothing here; the real pools destroy surplus despawned instances
		/// above cullAbove after cullDelay seconds.
		/// </summary>
		public int limitAmount = 100, cullAbove = 50, cullDelay = 60, cullMaxPerPass = 5;
		internal readonly List<Transform> spawned = new List<Transform>();
		internal readonly List<Transform> despawned = new List<Transform>();

		public PrefabPool(Transform prefab) { this.prefab = prefab; }
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();
		readonly List<PrefabPool> pools = new List<PrefabPool>();

		void Awake()
		{
			if (poolName == "") poolName = name.Replace("Pool", "");
			PoolManager.Pools[poolName] = this;
		}

		void OnDestroy()
		{
			if (PoolManager.Pools.TryGetValue(poolName, out SpawnPool p) && p == this) PoolManager.Pools.Remove(poolName);
		}

		/// <summary>The number of instances spawned and not despawned.</summary>
		public int Count { get { return pools.Sum(p => p.spawned.Count); } }

		public void CreatePrefabPool(PrefabPool prefabPool)
		{
			if (pools.Any(p => p.prefab == prefabPool.prefab)) return;
			pools.Add(prefabPool);
			for (int i = 0; i < prefabPool.preloadAmount; i++)
			{
				Transform t = New(prefabPool, prefabPool.prefab.position, prefabPool.prefab.rotation);
				t.gameObject.SetActive(false);
				prefabPool.despawned.Add(t);
			}
		}

		Transform New(PrefabPool pool, Vector3 pos, Quaternion rot)
		{
			Transform t = ((GameObject)Instantiate(pool.prefab.gameObject, pos, rot)).transform;
			t.parent = transform;
			return t;
		}

		public Transform Spawn(Transform prefab) { return Spawn(prefab, prefab.position, prefab.rotation); }

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			PrefabPool pool = pools.FirstOrDefault(p => p.prefab == prefab);
			if (pool == null)
			{
				pool = new PrefabPool(prefab) { preloadAmount = 0 };
				CreatePrefabPool(pool);
			}
			Transform t;
			// A limited pool with every instance in use gives nothing (limitFIFO is not modelled).
			if (pool.despawned.Count == 0 && pool.limitInstances && pool.spawned.Count >= pool.limitAmount) return null;
			if (pool.despawned.Count > 0)
			{
				t = pool.despawned[0];
				pool.despawned.RemoveAt(0);
				t.position = pos;
				t.rotation = rot;
			}
			else
			{
				t = New(pool, pos, rot);
			}
			pool.spawned.Add(t);
			t.gameObject.SetActive(true);
			return t;
		}

		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
		{
			PrefabPool pool = pools.FirstOrDefault(p => p.prefab.name == prefabName);
			return pool == null ? null : Spawn(pool.prefab, pos, rot);
		}

		/// <summary>Deactivates an instance of this pool for reuse; false when it is not one.</summary>
		public bool Despawn(Transform instance)
		{
			PrefabPool pool = pools.FirstOrDefault(p => p.spawned.Contains(instance));
			if (pool == null) return false;
			pool.spawned.Remove(instance);
			pool.despawned.Add(instance);
			instance.gameObject.SetActive(false);
			return true;
		}
	}
}
