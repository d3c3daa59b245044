using System;
using System.Collections.Generic;
using Mechanicus.Data.Entities;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.RandomSpawns
{
	/// <summary>
	/// The units a battle can add at random: each kind with its weight and the overall awakening
	/// from which it can come, and how many units are added.
	/// </summary>
	[CreateAssetMenu(menuName = "Config/RandomSpawn")]
	public class RandomSpawnConfig : SerializedScriptableObject
	{
		[Serializable]
		public class Entry
		{
			public EntityDataBase.TYPE type;
			/// <summary>
			/// Chance of the kind against the others: 2 comes twice as often as 1, 0 never.
			/// </summary>
			public int weight = 1;
			/// <summary>
			/// Overall awakening, 0 to 100, from which the kind can come.
			/// </summary>
			[Range(0, 100)]
			public int minAwakening;
		}

		public List<Entry> entries = new List<Entry>();

		public int minCount;
		public int maxCount;

		/// <summary>
		/// The kinds that can come at this overall awakening.
		/// </summary>
		public List<Entry> GetAvailable(int overallAwakening)
		{
			if (this.entries == null)
			{
				return new List<Entry>();
			}
			return this.entries.FindAll(entry => entry != null && entry.weight > 0 && overallAwakening >= entry.minAwakening);
		}

		/// <summary>
		/// A kind drawn by weight among those available; null when none is.
		/// </summary>
		public Entry Pick(int overallAwakening)
		{
			List<Entry> available = GetAvailable(overallAwakening);
			int total = 0;
			foreach (Entry entry in available)
			{
				total += entry.weight;
			}
			if (total <= 0)
			{
				return null;
			}

			int roll = UnityEngine.Random.Range(0, total);
			foreach (Entry entry in available)
			{
				if (roll < entry.weight)
				{
					return entry;
				}
				roll -= entry.weight;
			}
			return null;
		}

		/// <summary>
		/// How many units to add, from minCount to maxCount.
		/// </summary>
		public int GetCount()
		{
			int max = Mathf.Max(this.minCount, this.maxCount);
			return UnityEngine.Random.Range(this.minCount, max + 1);
		}

		/// <summary>
		/// The kinds of the units to add, drawn one by one; fewer when no kind is available.
		/// </summary>
		public List<EntityDataBase.TYPE> PickTypes(int overallAwakening)
		{
			List<EntityDataBase.TYPE> types = new List<EntityDataBase.TYPE>();
			int count = GetCount();
			for (int i = 0; i < count; i++)
			{
				Entry entry = Pick(overallAwakening);
				if (entry == null)
				{
					break;
				}
				types.Add(entry.type);
			}
			return types;
		}
	}
}
