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
	}
}
