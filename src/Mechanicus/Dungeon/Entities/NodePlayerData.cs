/*
 * Holds one player's dungeon state: attributes, buffs, statistics, visited rooms, encounters, kill
 * targets and assorted mission flags. Init replaces the containers with fresh ones and starts
 * statistics only for Mechanicus players. The noosphere ranges are not serialized, so when saved
 * data is injected they are carried over from the old object, and the old statistics stop
 * listening while the new ones take the old player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime;
using ZenveVik;
using ZenveVik.Engine3D;
using ZenveVik.Interfaces.Triggers;
using ZenveVik.PathFinding;
using ZenveVik.Utils;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Saves;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	[Serializable]
	public class NodePlayerData : ISavedInjectable
	{
		void ISavedInjectable.Inject(ISavedInjectable oldObj, ISavedInjectable newObj)
		{
			NodePlayerData nodePlayerData = oldObj as NodePlayerData;
			if (nodePlayerData == null)
			{
				return;
			}
			NodePlayerData nodePlayerData2 = newObj as NodePlayerData;
			if (nodePlayerData2 == null)
			{
				return;
			}
			nodePlayerData2.mainNoosphereRange = nodePlayerData.mainNoosphereRange;
			nodePlayerData2.weakNoosphereRange = nodePlayerData.weakNoosphereRange;
			// The new object's player field is not changed here; only its statistics receive the
			// old player.
			if (nodePlayerData.statistics != null)
			{
				nodePlayerData.statistics.EndListen();
			}
			nodePlayerData2.statistics.SetPlayer(nodePlayerData.player);
		}

		/// <summary>
		/// Reads player, so it must already be set; visitedRooms and the other containers are reset
		/// even if loaded values existed.
		/// </summary>
		public void Init(NodePlayer nodePlayer)
		{
			this.attributes = new AttributeModifierContainer();
			this.attributes.CacheData();
			this.buffs = new BuffContainer();
			this.mainNoosphereRange = new HashSet<GridNode>();
			this.weakNoosphereRange = new HashSet<GridNode>();
			this.visitedRooms = new HashSet<Vector2>();
			this.statistics = new StatsContainer();
			if (this.player.Faction.type == Faction.TYPE.MECHANICUS)
			{
				this.statistics.SetPlayer(nodePlayer.GetPlayer());
				this.statistics.StartListen();
			}
		}

		public void AddRoomEncounter(RoomData roomData)
		{
			// Encounters and kill targets stay null until first added; the queries below treat
			// null as empty.
			if (this.roomEncounters == null)
			{
				this.roomEncounters = new HashSet<RoomData>();
			}
			this.roomEncounters.Add(roomData);
		}

		public bool HasEncounterRoom(RoomData roomData)
		{
			return this.roomEncounters != null && this.roomEncounters.Contains(roomData);
		}

		public void AddTargetToKill(Guid guid)
		{
			if (this.targetsToKill == null)
			{
				this.targetsToKill = new List<Guid>();
			}
			// Adding a Guid already present does nothing, so each target appears once; the check
			// scans the whole list.
			if (!this.targetsToKill.Contains(guid))
			{
				this.targetsToKill.Add(guid);
			}
		}

		public bool HasTargetsToKill()
		{
			return this.targetsToKill != null && this.targetsToKill.Count != 0;
		}

		/// <summary>
		/// Iterates lazily over the live list, so adding or clearing targets while enumerating
		/// throws InvalidOperationException.
		/// </summary>
		public IEnumerable<Guid> GetTargetsToKill()
		{
			if (this.targetsToKill == null)
			{
				yield break;
			}
			foreach (Guid guid in this.targetsToKill)
			{
				yield return guid;
			}
		}

		public void ClearTargetsToKill()
		{
			if (this.targetsToKill == null)
			{
				return;
			}
			this.targetsToKill.Clear();
		}

		[ShowInInspector]
		[ReadOnly]
		public INodeBuffable FlayedOnesTarget
		{
			get
			{
				// Guid.Empty means no target; otherwise the node is looked up by Guid on every
				// read.
				if (this.flayedOnesTargetGuid == Guid.Empty)
				{
					return null;
				}
				return SearchNodeFactory.GetNode<INodeBuffable>(this.flayedOnesTargetGuid);
			}
			set
			{
				if (value == null)
				{
					this.flayedOnesTargetGuid = Guid.Empty;
					return;
				}
				// Stores only the target's unique id Guid, so the reference survives saving.
				this.flayedOnesTargetGuid = value.Get().UniqueId.GetGuid();
			}
		}

		public Player player;

		public AttributeModifierContainer attributes;

		public BuffContainer buffs;

		public int tacticalPoint;

		public int resourceData;

		[NonSerialized]
		public HashSet<GridNode> mainNoosphereRange;

		[NonSerialized]
		public HashSet<GridNode> weakNoosphereRange;

		public HashSet<Vector2> visitedRooms;

		public Vector2 room;

		[SerializeField]
		private Guid flayedOnesTargetGuid;

		public bool missionEnded;

		public StatsContainer statistics;

		public bool missionIntroSeen;

		public bool missionStayAfterCompletion;

		public int necronInitiativeInNextBattle;

		[SerializeField]
		private HashSet<RoomData> roomEncounters;

		[NonSerialized]
		[ShowInInspector]
		public List<INodeDungeonEvent> dlcHeretekEvents;

		public RoomTemplateData.TEMPLATE dlcHeretekTemplate;

		public AreaSpawnDataMb.START_POSITION dlcHeretekStartPosition;

		[SerializeField]
		private List<Guid> targetsToKill;
	}
}
