/*
 * Saves the team taken into the dungeon: the Mechanicus units as saved nodes, the available
 * canticles and the canticles already used.
 */
using System.Collections.Generic;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using UnityEngine;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Data;
using Mechanicus.Dungeon.Data.Level.Battles;

namespace Mechanicus.Saves
{
	public class SaveDataDungeonTeam : SaveData
	{
		// Mechanicus
		public List<SavedNode> mechanicusNodes;

		public List<Canticle> canticles;
		public List<Canticle> canticlesUsed;
		
		[System.Runtime.Serialization.OnSerializing]
		internal void OnSerializingMethod(System.Runtime.Serialization.StreamingContext context)
		{
		
		}
	
		[System.Runtime.Serialization.OnDeserialized()]
		internal void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
		{
		
		}
		
		public override void SetDefaultValues()
		{
			// canticlesUsed is not created here, so a new instance starts with it null.
			mechanicusNodes = new List<SavedNode>();
			canticles = new List<Canticle>();
		}

		public override void DataLoaded() { }
	}
}
