/*
 * Gives a scene GameObject a Guid: either an explicitly set override, or the key under which the
 * nearest UniqueObjectManager on itself or its parents stores it.
 */
using System;
using Mechanicus.Dungeon.Entities;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Saves
{
	[Serializable]
	public class UniqueId : MonoBehaviour, IObjectUnique
	{
		private UniqueObjectManager uniqueObjectManager;

		/// <summary>
		/// Finds the manager once and caches it; if none is found, the lookup repeats on each
		/// access.
		/// </summary>
		private UniqueObjectManager UniqueObjectManager
		{
			get
			{
				if (this.uniqueObjectManager == null)
				{
					this.uniqueObjectManager = base.GetComponentInParent<UniqueObjectManager>();
				}

				return this.uniqueObjectManager;
			}
		}

		public void OverrideGuid(Guid guid)
		{
			overridedGuid = guid;
		}

		[ShowInInspector]
		[ShowIf("IsOverridden")]
		[DisableInPlayMode]
		[DisableInEditorMode]
		private Guid overridedGuid;
		
		/// <summary>
		/// Guid.Empty means no override, so overriding with Empty brings back the manager lookup.
		/// </summary>
		private bool IsOverridden() => overridedGuid != Guid.Empty;
		
		public Guid GetGuid()
		{
			if (IsOverridden())
				return overridedGuid;
			
			// Without a manager the object has no identity, and Guid.Empty is returned.
			if (this.UniqueObjectManager == null)
				return Guid.Empty;

			return this.UniqueObjectManager.GetGuid(gameObject);
		}
	}
}
