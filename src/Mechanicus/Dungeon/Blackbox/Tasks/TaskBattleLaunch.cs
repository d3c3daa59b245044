using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils.YieldInstruction;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Level.Battles;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Starts a new battle in the room loaded for it: a fresh turn order and battle data, the room
	/// set up, the targets an event had the squad take out removed, the enemies given their turns,
	/// then the battle is shown, the objective announced and the squad deployed.
	/// </summary>
	public class TaskBattleLaunch : Task
	{
		public TaskBattleLaunch()
		{
		}

		public override IEnumerator Execute()
		{
			yield return WaitUntilTimelineEmpty.Default;

			Room room = BattleManager.room;
			if (room == null)
			{
				yield break;
			}

			if (BattleManager.TurnManager != null)
			{
				BattleManager.TurnManager.Clear();
			}

			BattleManager.battleData = new BattleData
			{
				roomData = room.roomData,
				template = room.template != null ? room.template.GetTemplate() : RoomTemplateData.TEMPLATE.TEMPLATE_1,
				state = BattleManager.STATE.IN_PROGRESS
			};
			BattleManager.despawnedNodesGuid = new List<Guid>();

			if (room.template != null && room.template.data != null && room.template.data.objectives != null)
			{
				foreach (ObjectiveBattle objective in room.template.data.objectives)
				{
					if (objective != null)
					{
						objective.ResetData();
					}
				}
			}

			yield return Execute(new TaskBattleInitialize());
			yield return Execute(new TaskBattleSetRoom(room));

			yield return RemoveTargetsToKill(room);

			// Platforms still under the floor keep what they carry out of the battle, so it gets no
			// turn below.
			foreach (IPlatform platform in Search.IPlatforms.GetAll())
			{
				EmergePlatform emergePlatform = platform as EmergePlatform;
				if (emergePlatform == null)
				{
					continue;
				}

				yield return Execute(new TaskEmergePlatformOnBattleInitialized(emergePlatform));
				yield return Execute(new TaskEmergePlatformInit(emergePlatform));
			}

			yield return AddEnemyTurns();

			foreach (IAreaTrigger areaTrigger in SearchIAreaTriggerFactory.GetAll())
			{
				yield return Execute(new TaskIAreaTriggerInit(areaTrigger));
			}

			yield return Show(room);

			ITaskTriggerable afterInitialization = room.taskAfterInitialization;
			if (afterInitialization != null)
			{
				afterInitialization.Reset();
				yield return Execute(afterInitialization);
			}

			yield return Execute(new TaskCanticleInitialize());
			yield return Execute(new TaskBattleLaunchDeploy());
		}

		/// <summary>
		/// Units an event had the squad deal with before the battle are taken out of the room.
		/// </summary>
		private IEnumerator RemoveTargetsToKill(Room room)
		{
			NodePlayer mechanicus = DungeonManager.GetMechanicus();
			if (mechanicus == null || !mechanicus.data.HasTargetsToKill() || room.uniqueObjectManager == null)
			{
				yield break;
			}

			foreach (Guid guid in mechanicus.data.GetTargetsToKill())
			{
				GameObject go = room.uniqueObjectManager.GetData(guid);
				if (go == null)
				{
					continue;
				}

				Node node = go.GetComponent<Node>();
				if (node != null)
				{
					AddAction(new ActionNodeDespawn(node));
				}

				if (!BattleManager.despawnedNodesGuid.Contains(guid))
				{
					BattleManager.despawnedNodesGuid.Add(guid);
				}

				AppendStep(new StepGameObjectDestroy(go));
			}

			yield return WaitUntilTimelineEmpty.Default;
			yield return new CustomWaitForNextFrame();
		}

		/// <summary>
		/// Every enemy unit in play gets its turn, in the order of the necron unit order config for
		/// equal initiatives. An event may have decided which side plays first in this battle:
		/// the enemies' first turn is then placed before (or after) every unit of the squad.
		/// </summary>
		private IEnumerator AddEnemyTurns()
		{
			NodePlayer mechanicus = DungeonManager.GetMechanicus();
			if (mechanicus == null || BattleManager.TurnManager == null)
			{
				yield break;
			}

			List<INodeControllable> enemies = SearchINodeControllableFactory.GetAllEnemyActiveAlive(mechanicus.GetPlayer());
			DungeonLibrary dungeonLibrary = AssetLibrary.Get<DungeonLibrary>();
			if (dungeonLibrary != null && dungeonLibrary.unitOrder != null)
			{
				enemies = dungeonLibrary.unitOrder.Order(new List<INodeControllable>(enemies));
			}

			int necronInitiative = mechanicus.data.necronInitiativeInNextBattle;
			int? overrideInitiative = null;
			if (necronInitiative > 0)
			{
				overrideInitiative = int.MaxValue / 2;
			}
			else if (necronInitiative < 0)
			{
				overrideInitiative = int.MinValue / 2;
			}

			foreach (INodeControllable enemy in enemies)
			{
				if (BattleManager.TurnManager.GetTurnEntities(enemy).Count > 0)
				{
					continue;
				}

				int? initiative = null;
				if (overrideInitiative.HasValue && enemy.GetNodePlayer() == DungeonManager.GetNecron())
				{
					initiative = overrideInitiative;
				}

				AddAction(new ActionTurnEntityAdd(BattleManager.TurnManager, enemy, initiative));
			}

			// The order is forced for one battle only.
			mechanicus.data.necronInitiativeInNextBattle = 0;
		}

		private IEnumerator Show(Room room)
		{
			AddAction(new ActionBattleShow());

			AppendStep(new StepUICharactersSet(DungeonManager.GetAllMechanicusPlayableNotDead()));

			yield return Execute(new TaskBattleObjectivesRefresh());

			UIDungeonLibrary uiLibrary = AssetLibrary.Get<UIDungeonLibrary>();
			AppendStep(new StepUILoadingHide(2));
			if (uiLibrary != null)
			{
				AppendStep(new StepUIPostFXMatrix(uiLibrary.matPostFXBattleStart, 2, true));
			}
			yield return WaitUntilTimelineEmpty.Default;

			if (!ZenveVik.Utils.Fmod.FmodConfig.HasBattleMusic())
			{
				SoundLibrary soundLibrary = AssetLibrary.Get<SoundLibrary>();
				if (soundLibrary != null)
				{
					var music = soundLibrary.GetBattleMusic(room.roomData, SearchINodeDestroyableFactory.HasNecronLord(), DungeonManager.GetDifficulty());
					AppendStep(new StepFmodEventInstanceStartBattleMusic(music, 2));
				}
			}

			ObjectiveBattle objective = BattleManager.GetObjective();
			if (objective != null)
			{
				AppendStep(new StepUIObjectiveTitleShow(objective, 3f));
			}

			yield return Execute(new TaskUnitsLookAtClosestEnemies());
		}
	}
}
