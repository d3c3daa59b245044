/*
 * Holds only references: mission, dungeon event and dungeon modifier configs plus three reward
 * icon sprites, with no lookup logic of its own.
 */
using ZenveVik.AssetLibrary;
using Mechanicus.Utils;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data;
using Mechanicus.Dungeon.Data.Level;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Libraries
{
	[ScriptExecutionAttribute(-9999)]
	public class MissionLibrary : AssetLibrary
	{
		public MissionConfig missions;
		public DungeonEventConfig events;
		public DungeonModifierConfig modifiers;

		public Sprite rewardIconData;
		public Sprite rewardIconBlackstone;
		public Sprite rewardIconXP;
	}
}
