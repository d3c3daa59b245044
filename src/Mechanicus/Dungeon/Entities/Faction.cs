/*
 * Asset describing a faction and its one-way relations to other factions.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	[CreateAssetMenu(menuName = "Faction")]
	public class Faction : SerializedScriptableObject
	{
		public Faction.TYPE type;

		public string displayName;

		[TextArea(3, 5)]
		public string description;

		public Faction.FactionRelation[] relations;

		/// <summary>
		/// Scans only this faction's relations in order and returns the first entry whose
		/// otherFaction matches, so the answer can differ from other.Compare(this); with no match
		/// the result is NONE.
		/// </summary>
		public Faction.RELATION_TYPE Compare(Faction other)
		{
			foreach (Faction.FactionRelation factionRelation in this.relations)
			{
				if (factionRelation.otherFaction == other)
				{
					return factionRelation.relation;
				}
			}
			return Faction.RELATION_TYPE.NONE;
		}

		[Serializable]
		public struct FactionRelation
		{
			public Faction otherFaction;

			public Faction.RELATION_TYPE relation;
		}

		public enum RELATION_TYPE
		{
			NONE,
			SAME,
			HOSTILE,
			NEUTRAL,
			FRIEND
		}

		public enum TYPE
		{
			NEUTRAL,
			MECHANICUS,
			NECRON,
			XENARITE
		}
	}
}
