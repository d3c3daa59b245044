/*
 * Rebuilds an exploration from the save's dungeon data as a fixed chain. Execute restores the
 * players, then Execute1 spawns the team, Execute2 restores the mission, gauge, modifiers and UI,
 * Execute3 handles canticles, objectives, cinematic and the map, and Execute4 resumes either a
 * battle or the music. Each stage ends by yielding to the next, so later stages can rely on state
 * set by earlier ones. Everything is read from SaveManager.Get().dataDungeon, in the shape
 * TaskExploSave writes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Saves;
using Rewired;
using UnityEngine;
using Action = Mechanicus.Dungeon.Blackbox.Actions.Action;
using AssetLibrary = ZenveVik.AssetLibrary.AssetLibrary;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskExploLoad : Task, ITaskInstant
	{
		public TaskExploLoad()
		{
		}
		public override IEnumerator Execute()
		{
			// For each library player, the first saved node whose player data refers to it is
			// injected. If none matches, null is injected.
			foreach (Mechanicus.Dungeon.Entities.Player player in AssetLibrary.Get<DungeonLibrary>().players)
			{
				SavedNode selectedSavedNode = null;
				foreach (SavedNode savedNode in SaveManager.Get().dataDungeon.state.players)
				{
					NodePlayerData data = savedNode.GetData<NodePlayerData>();
					if (data.player == player)
					{
						selectedSavedNode = savedNode;
						break;
					}
				}
				yield return Execute(new TaskPlayerInit(player).InjectData(selectedSavedNode));
			}

			yield return Execute1();
		}

		private IEnumerator Execute1()
		{
			foreach (SavedNode item in SaveManager.Get().dataDungeon.team.mechanicusNodes)
			{
				if (item == null || item.savedEntity == null) continue;
				var entity = item.savedEntity.GetEntity<IEntityMechanicus>();
				if (entity == null) continue;
				// Spawns the entity at (10000, 10000, 10000), far from the map, and the step
				// queued below hides its game object.
				yield return Execute(new TaskEntitySpawnFactory(entity, Vector3.one * 10000).InjectData(item, true));				
				// Registers the entity before the node check, so entities without a live node are
				// still added to the dungeon team.
				this.AddAction(new ActionDungeonMechanicusEntityAdd(entity.GetNodeControllable()));
				if (entity.GetNode() == null || entity.GetNode().Get() == null) continue;
				AppendStep(new StepGameObjectHide(entity.GetNode().Get().gameObject));
			}
			yield return Execute2();
		}

		private IEnumerator Execute2()
		{
			this.AddAction(new ActionMissionSet(SaveManager.Get().dataDungeon.state.mission));
			
			// For DLC Heretek missions the saved gauge and modifiers are not restored. The line
			// after this block then guarantees that a gauge exists in either case.
			if (!DungeonManager.mission.IsMissionDlcHeretek())
			{
				DungeonManager.dungeonAwakeGauge = SaveManager.Get().dataDungeon.state.dungeonAwakeGauge;
				DungeonManager.SetDungeonModifiers(SaveManager.Get().dataDungeon.state.modifiers);
			}

			if (DungeonManager.dungeonAwakeGauge == null) DungeonManager.dungeonAwakeGauge = new DungeonAwakeGauge();
			
			
			AppendStep(new StepUICharactersSet(DungeonManager.GetAllMechanicusPlayable()));

			if (!DungeonManager.mission.IsMissionDlcHeretek())
			{
				yield return Execute(new TaskDungeonModifierRefresh());
				AppendStep(new StepUIDungeonAwakeSlotsRefresh());
			}
			
			// The resource UI starts from the ark's stock plus what was earned in this dungeon,
			// combined with the resource data's + operator.
			AppendStep(new StepUIResourceDataInitialize(SaveManager.Get().dataArk.resources.data +DungeonManager.GetMechanicus().data.resourceData));
			
			yield return Execute3();
		}

		private IEnumerator Execute3()
		{
			DungeonManager.canticles = SaveManager.Get().dataDungeon.team.canticles;
			DungeonManager.canticlesUsed = SaveManager.Get().dataDungeon.team.canticlesUsed;
			
			// In ROOM test mode, objectives, deployment, cinematic, ambiance and map loading are
			// all skipped, and only the battle-or-music choice runs.
			if (DungeonManager.testMod != DungeonManager.TEST_MOD.ROOM)
			{
				if (DungeonManager.mission != null)
				{
					AppendStep(new StepUIObjectivesShowMission(DungeonManager.mission.GetObjectives()));
				}
				SaveManager.Get().dataArk.currentDeployment = SaveManager.Get().dataDungeon.state.deployment;

				if (DungeonManager.mission != null && DungeonManager.mission.cinematicPrefab != null)
				{
					var cinematicInstance = UnityEngine.Object.Instantiate(DungeonManager.mission.cinematicPrefab);
					DungeonManager.cinematic = cinematicInstance;
					yield return Execute(new TaskObjectInitialize(cinematicInstance.gameObject));
					// Saved cinematic data is assigned only after the initialisation task has run
					// on the new instance.
					DungeonManager.cinematic.data = SaveManager.Get().dataDungeon.state.cinematicData;
				}
				
				if (!DungeonManager.mission.IsMissionDlcHeretek())
				{
					yield return Execute(new TaskExploStartAmbiance());
					yield return Execute(new TaskExploLoadDungeon());
					AppendStep(new StepUILoadingHide(2f));
					
					RoomTile startRoom = DungeonManager.map.GetRoom(DungeonManager.GetMechanicus().data.room);
					// The start room is the one recorded in the mechanicus data. The flag is true
					// when the save is in BATTLE state.
					yield return Execute(new TaskExploStart(startRoom, SaveManager.Get().IsState(SaveState.Data.STATE.BATTLE)));
				}
				else
				{
					yield return Execute(new TaskExploStartAmbiance());
					yield return Execute(new TaskDungeonObjectivesRefresh(DungeonManager.mission));
				}
			}
			
			yield return Execute4();
		}

		private IEnumerator Execute4()
		{
			// A save taken in battle relaunches the battle from its saved room data and template.
			// BattleSceneLoaded then loads the battle state once the scene is ready.
			if (SaveManager.Get().IsState(SaveState.Data.STATE.BATTLE))
			{
				yield return Execute(new TaskExploLaunchBattle(DungeonManager.mission, SaveManager.Get().dataBattle.state.battleData.roomData, SaveManager.Get().dataBattle.state.battleData.template,
					DungeonManager.GetMechanicus().data.dlcHeretekStartPosition, BattleSceneLoaded));
			}
			else
			{
				AppendStep(new StepExplorationFmodMusicStart());
			}
		}

		private IEnumerator BattleSceneLoaded()
		{
			yield return Execute(new TaskBattleLoad());
		}
	}
}
