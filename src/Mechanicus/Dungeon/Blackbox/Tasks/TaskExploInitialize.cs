/*
 * Prepares an exploration run before play starts. Execute sends an active test mode to one of two
 * test setups. Otherwise it either reloads a saved run through TaskExploLoad or builds a fresh run
 * from the ark's current deployment. A fresh run copies troops and canticles into DungeonManager
 * and sets the mission and seed. It then goes through StartExploration, which adds the music step,
 * runs Initialize, and either launches the heretek mission or generates the map, starts in its
 * start room and autosaves. Initialize is shared by every path that begins a new run, including
 * the room test's new game.
 */
using ZenveVik.AssetLibrary;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Config;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Game;
using Mechanicus.Saves;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskExploInitialize : Task
	{
		public TaskExploInitialize() { }

		public override IEnumerator Execute()
		{
			UnityEngine.Shader.SetGlobalFloat("GLOBAL_WALL_FADE", 20);
			UnityEngine.Shader.SetGlobalFloat("CinematicMode", 0);

			//DungeonTest
			switch (DungeonManager.testMod)
			{
				// Each test mode ends the task after its own setup, so the save and deployment
				// code below runs only when no test mode is set.
				case DungeonManager.TEST_MOD.DUNGEON:
				{
					yield return TestDungeon();
					yield break;
				}
				case DungeonManager.TEST_MOD.ROOM:
				{
					yield return TestBattle();
					yield break;
				}
			}

			//GAME OR SAVE
			if (DungeonManager.isLoadingSave)
			{
				yield return Execute(new TaskExploLoad());
				// The flag is cleared only after the load task has finished, so a later run of
				// this task takes the deployment branch.
				DungeonManager.isLoadingSave = false;
			}
			else
			{
				//DEPLOYMENT
				var entities = new List<EntityData>();
				foreach (var entity in SaveManager.Get().dataArk.currentDeployment.Troops)
				{
					entities.Add(entity);
				}

				DungeonManager.SetDeploymentEntitiesData(entities);

				// A new list is built here, so adding to or removing from DungeonManager.canticles
				// leaves the deployment's own collection unchanged.
				DungeonManager.canticles = new List<Canticle>(SaveManager.Get().dataArk.currentDeployment.Canticles);

				//MISSION
				AddAction(new ActionMissionSet(SaveManager.Get().dataArk.currentDeployment.Mission));

				// This reads DungeonManager.mission, so it comes after the mission action is
				// added; a mission with overrideSeed supplies its own seed, otherwise a random one
				// is drawn.
				if (DungeonManager.mission.overrideSeed)
				{
					DungeonManager.missionSeed = DungeonManager.mission.seed;
				}
				else
				{
					// Unity's integer Range excludes its upper bound, so int.MaxValue itself is
					// never drawn.
					DungeonManager.missionSeed = Random.Range(int.MinValue, int.MaxValue);
				}

				yield return StartExploration();
			}
		}

		private IEnumerator StartExploration(bool autoSave = true)
		{
			var isDlcHeretekMission = DungeonManager.mission.IsMissionDlcHeretek();

			if (!DungeonManager.mission.isLastDlcHeretekMission)
			{
				//MUSIC
				AppendStep(new StepExplorationFmodMusicStart());
			}

			//INITIALIZE
			yield return Initialize();

			// Heretek missions skip map generation, the loading hide and the autosave; their
			// launch task gets the mission's room data instead.
			if (isDlcHeretekMission)
			{
				yield return Execute(new TaskDlcHeretekLaunchMission(DungeonManager.mission.dlcHeretekRoomData));
			}
			else
			{
				//GENERATE
				yield return Execute(new TaskExploGenerateDungeon(DungeonManager.missionSeed));

				//LOADING END
				AppendStep(new StepUILoadingHide(2));

				//START GAME
				yield return Execute(new TaskExploStart(DungeonManager.map.GetStartRoom(), false));

				//SAVE
				if (autoSave)
				{
					// The dungeon test's new game passes autoSave false and so never reaches this
					// call.
					TaskSaveGame.Autosave();
				}
			}
		}

		private IEnumerator TestDungeon()
		{
			UnityEngine.Shader.SetGlobalColor("MechanicusPrimaryColor", GameplayConfig.marsPrimaryColor);
			UnityEngine.Shader.SetGlobalFloat("MechanicusPrimaryIntensity", GameplayConfig.marsPrimaryIntensity);
			UnityEngine.Shader.SetGlobalColor("MechanicusSecondaryColor", GameplayConfig.marsSecondaryColor);

			AppendStep(new StepUILoadingShow(0));

			var dungeonTest = DungeonManager.go.GetComponent<DungeonTest>();
			var dungeonTestState = dungeonTest.state;
			switch (dungeonTestState)
			{
				case DungeonTest.STATE.NEW_GAME:
				{
					GameNewSaveState.NewGame(dungeonTest.extraSettings);
					if (dungeonTest.extraSettings.skipTutorial)
					{
						SaveManager.Get().dataArk.SkipTutorial();
					}

					yield return StartExploration(false);
					break;
				}
				case DungeonTest.STATE.LOAD_GAME:
				{
					// A failed load ends the test task without building anything.
					SaveManager.Load(dungeonTest.profileIndex, out var result);
					if (result.state == SaveResult.STATE.FAIL)
					{
						yield break;
					}

					yield return Execute(new TaskExploLoad());
					break;
				}
			}
		}

		private IEnumerator TestBattle()
		{
			UnityEngine.Shader.SetGlobalColor("MechanicusPrimaryColor", GameplayConfig.marsPrimaryColor);
			UnityEngine.Shader.SetGlobalFloat("MechanicusPrimaryIntensity", GameplayConfig.marsPrimaryIntensity);
			UnityEngine.Shader.SetGlobalColor("MechanicusSecondaryColor", GameplayConfig.marsSecondaryColor);

			AppendStep(new StepUILoadingShow(0));

			var roomTest = BattleManager.room.GetComponent<RoomTest>();
			var roomTestState = roomTest.GetState();
			switch (roomTestState)
			{
				case RoomTest.STATE.NEW_GAME:
				{
					GameNewSaveState.NewGame(roomTest.extraSettings);
					if (roomTest.extraSettings.skipTutorial)
					{
						SaveManager.Get().dataArk.SkipTutorial();
					}
					if (!roomTest.enableBattleDialog)
					{
						SaveManager.Get().dataArk.battle.DisableDialog();
					}

					// Unlike TestDungeon, this path calls Initialize directly and then launches a
					// battle, so no map is generated, no music step is added and no autosave
					// happens.
					yield return Initialize();
					//Add action to hide UI
					this.AddAction(new ActionBattleHide());
					//INITIALIZE AND START
					yield return Execute(new TaskBattleLaunch());
					break;
				}
				case RoomTest.STATE.LOAD_GAME:
				{
					GameLoadSaveState.Load(roomTest.profileIndex, out var result);
					yield return Execute(new TaskExploLoad());
					break;
				}
			}
		}

		private IEnumerator Initialize()
		{
			//START AMBIANCE
			yield return Execute(new TaskExploStartAmbiance());

			//PLAYERS
			foreach (var player in AssetLibrary.Get<DungeonLibrary>().players)
			{
				// Each player's task finishes before the next player's starts.
				yield return Execute(new TaskPlayerInit(player));
			}

			//SPAWN MECHANICUS ENTITIES
			yield return Execute(new TaskExploSpawnMechanicusEntities());

			//UI
			AppendStep(new StepUICharactersSet(DungeonManager.GetAllMechanicusPlayableNotDead()));
			// Mission-dependent steps are skipped when DungeonManager.mission is null.
			if (DungeonManager.mission != null)
			{
				AppendStep(new StepUIObjectivesShowMission(DungeonManager.mission.GetObjectives()));
			}
			yield return Execute(new TaskDungeonAwakeInitialize());
			AppendStep(new StepUIResourceDataInitialize(SaveManager.Get().dataArk.resources.data));
			if (DungeonManager.mission != null && DungeonManager.mission.cinematicPrefab != null)
			{
				// The cinematic instance is stored in DungeonManager before its initialize task
				// runs.
				var cinematicInstance = UnityEngine.Object.Instantiate(DungeonManager.mission.cinematicPrefab);
				DungeonManager.cinematic = cinematicInstance;
				yield return Execute(new TaskObjectInitialize(cinematicInstance.gameObject));
			}
		}
	}
}
