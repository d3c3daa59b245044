/*
 * Closes an exploration and leaves the dungeon. It plays a one-shot sound, copies the run's
 * results into the ark save's current deployment, stops the music over 3 seconds, calls
 * DungeonManager.Clean and then queues one of two loading steps. Both the mission flag and Save
 * are read from DungeonManager before Clean is called. The branch after Clean uses only the
 * captured local flag. When needSave is false, the deployment and the saved dungeon and battle
 * data are left untouched.
 */
using System.Collections;
using System.Collections.Generic;
using ZenveVik.Utils.Fmod;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Config;
using Mechanicus.Data;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Saves;
using UnityEngine;
using UnityEngine.EventSystems;
using Task = Mechanicus.Dungeon.Task;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskExploGoToArkMechanicus : Task
	{
		/// <summary>
		/// Written unchanged into the deployment's missionState during Save.
		/// </summary>
		private readonly MissionData.MISSION_STATE state;
		/// <summary>
		/// When false, Save does nothing and only the sound, music stop, clean and loading step
		/// happen.
		/// </summary>
		private bool needSave;
		public TaskExploGoToArkMechanicus(MissionData.MISSION_STATE state, bool needSave = true)
		{
			this.state = state;
			this.needSave = needSave;
		}
		public override IEnumerator Execute()
		{
			FmodExtensions.SafePlayOneShotAttached(SoundLibrary.attached, "event:/UI/M_UI_Bouton_Return_to_Ark");
			// Captured into a local because the branch that picks the loading step runs after
			// DungeonManager.Clean.
			bool isLastDlcHeretekMission = false;
			if (DungeonManager.mission != null && DungeonManager.mission.isLastDlcHeretekMission)
			{
				isLastDlcHeretekMission = true;
			}
			// Save has no yields before its final yield break, so all of its writes are done
			// before the music stops and Clean runs.
			yield return Save();
			FmodConfig.StopMusic(3f);
            DungeonManager.Clean();

            if (isLastDlcHeretekMission)
            {
                AppendStep(new StepUILoadingGoToEndingVictoryDlcHeretek());
            }
            else
			{
                AppendStep(new StepUILoadingGoToArkMechanicus());
            }
        }

		private IEnumerator Save()
		{
			if (needSave)
			{
			    // The current deployment is dereferenced with no null check, so one must exist
			    // whenever needSave is true.
			    Deployment deployment = SaveManager.Get().dataArk.currentDeployment;
				deployment.dataEarned = DungeonManager.GetMechanicus().data.resourceData;	
				
				// Creates a gauge if the deployment has none, so the call below does not
				// dereference null.
				if(deployment.awakeGauge == null) deployment.awakeGauge = new DungeonAwakeGauge();
				
				deployment.awakeGauge.SetAwakeValue(deployment.awakeGauge.GetAwakeValue());
				deployment.missionState = state;
				deployment.stats = DungeonManager.GetMechanicus().data.statistics;
				// The discovered-room count is the number of visited rooms; for example, 7 entries
				// in visitedRooms store 7.
				deployment.stats.discoveredRooms = DungeonManager.GetMechanicus().data.visitedRooms.Count;

				// Techpriests are matched to team entries by data guid. Every other playable is
				// matched to a troop by comparing its reference data with the troop's baseData.
				foreach (INodePlayable playable in DungeonManager.GetAllMechanicusPlayable())
				{
					NodeTechpriest nodeTechpriest = playable as NodeTechpriest;
					if (nodeTechpriest != null)
					{
						TechpriestData data = null;
						foreach (TechpriestData techpriest in SaveManager.Get().dataArk.team.techpriestsData)
						{
							if (nodeTechpriest.data.entityDataGuid == techpriest.GetGuid())
							{
								data = techpriest;
								break;
							}
						}
						// A techpriest with no matching team entry gets no result and is skipped.
						if (data == null) continue;
						data.statistics = nodeTechpriest.data.statistics;
						// Strips every attribute modifier and then refreshes skills and equipment,
						// so the attributes are rebuilt from the current loadout.
						data.attributes.RemoveModifiers(data.GetAttributes().GetAllModifiers());
						data.RefreshSkillsEquipments();

						deployment.techpriestResult[data] = new Deployment.TechpriestDataResult();
						deployment.techpriestResult[data].dead = SearchAllConstraints.Dead(nodeTechpriest);
						// A dead techpriest stores 0. Otherwise health is clamped to [0, max
						// life]; for example, health 14 with max 12 stores 12, and -3 stores 0.
						deployment.techpriestResult[data].currentLife = SearchAllConstraints.Dead(nodeTechpriest) ? 0 : Mathf.Clamp(nodeTechpriest.data.life.Get(EntityLife.TYPE.HEALTH), 0, data.GetMaxLife());
					}
					else
					{
						EntityData data = null;
						foreach (EntityData troop in SaveManager.Get().dataArk.team.GetBestAvailableTroops())
						{
							if (((IEntityMechanicus) playable.GetEntity()).RefData == troop.baseData)
							{
								data = troop;
								break;
							}
						}
						if (data != null)
						{
							// Several nodes sharing one troop entry share one result. Each
							// matching destroyable node adds its health, so three such nodes give
							// three entries in lifeCurrents.
							if (!deployment.troopResult.ContainsKey(data))
							{
								deployment.troopResult[data] = new Deployment.TroopDataResult();
							}

							INodeDestroyable nodeDestroyable = playable as INodeDestroyable;
							if (nodeDestroyable != null)
							{
								deployment.troopResult[data].lifeCurrents.Add(nodeDestroyable.GetLife().Get(EntityLife.TYPE.HEALTH));
							}
						}
					}
				}

				// Replaces the deployment's gauge with the dungeon's live gauge, overriding the
				// one set earlier in this method.
				deployment.awakeGauge = DungeonManager.dungeonAwakeGauge;
				
				SaveManager.Get().dataDungeon = null;
				SaveManager.Get().dataBattle = null;
			}
			yield break;
		}
    }
}
