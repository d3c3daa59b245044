/*
 * Writes the live exploration into save.dataDungeon, starting from a fresh default each call.
 * Outside ROOM test mode, non-Heretek missions also store the map, room connections, start room,
 * event data and cinematic data, and every mission stores the deployment and mission. In ROOM test
 * mode only the first configured mission is stored. Then, for non-Heretek missions, the awake
 * gauge and modifiers are stored, followed in every case by the players, the team nodes and the
 * canticles that TaskExploLoad reads back.
 */
using System;
using Mechanicus.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Saves;
using Action = Mechanicus.Dungeon.Blackbox.Actions.Action;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public static class TaskExploSave
	{
		public static void Save(SaveState save)
		{
			save.dataDungeon = SaveDataDungeon.GetDefault();


			if (DungeonManager.testMod != DungeonManager.TEST_MOD.ROOM)
			{
				if (!DungeonManager.mission.IsMissionDlcHeretek())
				{
					save.dataDungeon.map.bounds = DungeonManager.map.bounds;

					foreach (RoomTile room in DungeonManager.map.GetRoomTiles())
					{
						save.dataDungeon.map.rooms.Add(room.GetRoomTileData());
					}

					foreach (RoomConnection con in DungeonManager.map.GetRoomConnections())
					{
						save.dataDungeon.map.roomConnections.Add(con);
					}

					save.dataDungeon.map.startRoom = DungeonManager.map.GetStartRoom().GetRoomTileData();

					// Cleared first, so a save taken while no dungeon event exists stores null.
					save.dataDungeon.state.dungeonEventData = null;

					if (DungeonManager.dungeonEvent != null)
					{
						save.dataDungeon.state.dungeonEventData = DungeonManager.dungeonEvent.Data;
					}

					save.dataDungeon.state.dungeonEventActionVictory = DungeonManager.dungeonEventActionVictory; 

					if (DungeonManager.cinematic != null)
					{
						save.dataDungeon.state.cinematicData = DungeonManager.cinematic.data;
					}
					
				}
				save.dataDungeon.state.deployment = SaveManager.Get().dataArk.currentDeployment;
				save.dataDungeon.state.mission = DungeonManager.mission;
			}
			else
			{
				save.dataDungeon.state.mission = GameConfig.GetMissionConfig().GetFirstMission();
			}
			
			if (!DungeonManager.mission.IsMissionDlcHeretek())
			{
				save.dataDungeon.state.dungeonAwakeGauge = DungeonManager.dungeonAwakeGauge;
				save.dataDungeon.state.modifiers = DungeonManager.GetModifiers();
			}

			foreach (NodePlayer playerNode in DungeonManager.players)
			{
				// Each node's data is saved before SavedNode.Get builds the saved entry from it.
				TaskSaveNodeData.Save(playerNode);
				save.dataDungeon.state.players.Add(SavedNode.Get(playerNode));
			}

			foreach (INodePlayable playable in DungeonManager.GetAllMechanicusPlayable())
			{
				TaskSaveNodeData.Save(playable);
				// Team entries are keyed by the node's unique id guid and carry the entity, which
				// TaskExploLoad uses to respawn them.
				save.dataDungeon.team.mechanicusNodes.Add(SavedNode.Get(playable.Get().UniqueId.GetGuid(), playable.GetEntity(), playable));
			}

			save.dataDungeon.team.canticles = DungeonManager.canticles;
			save.dataDungeon.team.canticlesUsed = DungeonManager.canticlesUsed;
		}
	}
}
