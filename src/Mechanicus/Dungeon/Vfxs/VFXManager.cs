using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Pools the copies of the effect prefabs. Get hands out a copy of a prefab, reusing one that
	/// is hidden and not playing; a copy goes back to the pool once it is hidden, which a play does
	/// when it ends. The copies live under one object of the current scene and go with it.
	/// </summary>
	public static class VFXManager
	{
		private static readonly Dictionary<VFX, List<VFX>> pools = new Dictionary<VFX, List<VFX>>();

		private static Transform root;

		/// <summary>
		/// A copy of the prefab, shown and ready to play; null for no prefab.
		/// </summary>
		public static T Get<T>(T prefab) where T : VFX
		{
			if (prefab == null)
			{
				return null;
			}

			List<VFX> pool;
			if (!pools.TryGetValue(prefab, out pool))
			{
				pool = new List<VFX>();
				pools[prefab] = pool;
			}

			pool.RemoveAll(instance => instance == null);
			foreach (VFX instance in pool)
			{
				if (!instance.IsPlaying && !instance.gameObject.activeSelf)
				{
					instance.transform.SetParent(GetRoot(), false);
					instance.gameObject.SetActive(true);
					return (T)instance;
				}
			}

			T created = Object.Instantiate(prefab, GetRoot());
			created.name = prefab.name;
			created.gameObject.SetActive(true);
			pool.Add(created);
			return created;
		}

		/// <summary>
		/// Plays the effect at the position, turned towards the direction.
		/// </summary>
		public static VFX Play(VFX vfx, Vector3 position, Vector3 direction)
		{
			if (vfx == null)
			{
				return null;
			}

			vfx.Play(position, direction);
			return vfx;
		}

		private static Transform GetRoot()
		{
			if (root == null)
			{
				root = new GameObject("VFXManager").transform;
			}
			return root;
		}
	}
}
