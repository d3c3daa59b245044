/*
 * Saves the current dungeon run: mission, awake gauge, active modifiers, event data with its
 * victory actions, player nodes, and cinematic and deployment data.
 */
using System.Collections.Generic;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Level.Battles;
using Mechanicus.Dungeon.Entities;
using Sirenix.OdinInspector;
using UnityEngine;
using Mechanicus.Dungeon.Blackbox;

namespace Mechanicus.Saves
{
	public class SaveDataDungeonState : SaveData
	{
		[ShowInInspector] public Mission mission;
		public DungeonAwakeGauge dungeonAwakeGauge;
		public List<DungeonModifier> modifiers;
		/// <summary>
		/// Typed as object so any event payload can be stored; readers must cast it back to its
		/// real type.
		/// </summary>
		public object dungeonEventData;
		public List<DungeonEventDialogAction> dungeonEventActionVictory;
		public List<SavedNode> players;
		public CinematicData cinematicData;
		public Deployment deployment;
		
		/// <summary>
		/// Reference fields are reset to null and lists to empty; cinematicData and deployment are
		/// not touched and keep whatever they hold.
		/// </summary>
		public override void SetDefaultValues()
		{
			mission = null;
			dungeonAwakeGauge = null;
			modifiers = new List<DungeonModifier>();
			dungeonEventData = null;
			dungeonEventActionVictory = new List<DungeonEventDialogAction>();
			players = new List<SavedNode>();
		}

		public override void DataLoaded() { }
	}
}
