/*
 * Maps Guids to scene GameObjects in a dictionary serialised by Odin, and resolves in both
 * directions.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Saves
{
	public class UniqueObjectManager : SerializedMonoBehaviour
	{
		[SerializeField]
		private Dictionary<Guid, GameObject> uniqueObjectsData = new Dictionary<Guid, GameObject>();

		[CanBeNull]
		public GameObject GetData(Guid guid)
		{
			if (guid == Guid.Empty)
				return null;
		
			// TryGetValue leaves value null for an unknown guid, so a miss returns null.
			this.uniqueObjectsData.TryGetValue(guid, out var value);
			return value;
		}

		public Guid GetGuid(GameObject go)
		{
			if (go == null)
				return Guid.Empty;
			
			// A linear scan over all entries that returns the first key mapped to the object, or
			// Guid.Empty if none is.
			foreach (var kvp in this.uniqueObjectsData)
			{
				if (kvp.Value == go)
				{
					return kvp.Key;
				}
			}

			return Guid.Empty;
		}
	}
}
