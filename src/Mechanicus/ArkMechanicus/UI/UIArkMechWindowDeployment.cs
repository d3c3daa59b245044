/*
 * Runs the mission deployment screen. Populate builds the techpriest, troop and canticle slots
 * from the save and wires their callbacks back into this component; Open pushes the deployment
 * game context and selects the first techpriest button a frame later. Every selection change goes
 * through AddTechpriest, RemoveTechpriest or RemoveTroop into RefreshCost, which rebuilds the army
 * panel, the mission cost and the deploy button state. Deploy checks the rules, then ExecuteDeploy
 * hides the surrounding UI and hands off to LaunchDeploy, directly or after the intro story.
 * LaunchDeploy pays the cost, stores a Deployment in the save and launches the mission sector.
 * Populate must run before anything that reads missionData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Mechanicus.ArkMechanicus.Entities;
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Platform;
using ZenveVik.Utils.Fmod;
using I2.Loc;
using Mechanicus.ArkMechanicus.Config;
using Mechanicus.Config;
using Mechanicus.Contexts;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.UI;
using Mechanicus.Saves;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI
{
	public class UIArkMechWindowDeployment : MonoBehaviour
	{
		/// <summary>
		/// Not serialized: Awake finds these, missionPreview among this object's children and
		/// entityInfo among the entity info panel's children.
		/// </summary>
		UIArkMechDeployMissionPreview missionPreview;
		UIArkMechEntityInfo entityInfo;
		
		[SerializeField]
		UIArkMechTroopInfo troopInfo;
		[SerializeField]
		UIPanel entityInfoPanel;
		[SerializeField]
		UIArkMechCostHandler missionCostHandler;
		
		[SerializeField]
		UIPrefabContainer techpriestContainer;
		[SerializeField]
		UIArkMechDeployTechpriest techpriestSelectPrefab;

		/// <summary>
		/// Chosen techpriests in selection order; RefreshCost fills army windows in this order, and
		/// LaunchDeploy puts them first in the entity list.
		/// </summary>
		List<TechpriestData> selectedTechpriests = new List<TechpriestData>();

		[SerializeField]
		UIPrefabContainer troopContainer;

		[SerializeField]
		UIArkMechDeployTroopSlot troopSlotPrefab;

		[SerializeField]
		UIPrefabContainer canticleContainer;

		[SerializeField]
		UIArkMechDeployCanticle canticleSlotPrefab;

		[SerializeField]
		UIArkMechDeployCanticleSelectionWindow canticleSelectionWindow;
		public UIPanel deployConfirmWindow;

		[SerializeField]
		UIButton deployButton;

		[SerializeField]
		UIBattleDeployNodeButton prBattleDeployNodeButton;

		[SerializeField]
		UIPrefabContainer armyContainer;

		[SerializeField]
		UIArkErrorMessage uiArkErrorMessage;
		[SerializeField]
		UIArkErrorMessage techpriestErrorMessage;
		
		/// <summary>
		/// Filled by Populate: this list always holds six slots, including empty ones, while troops
		/// holds one slot per available troop.
		/// </summary>
		List<UIArkMechDeployTechpriest> techpriests = new List<UIArkMechDeployTechpriest>();
		List<UIArkMechDeployTroopSlot> troops = new List<UIArkMechDeployTroopSlot>();
		List<UIArkMechDeployCanticle> canticles = new List<UIArkMechDeployCanticle>();

		/// <summary>
		/// Gamepad button of the first techpriest slot, selected by SelectObject after Open.
		/// </summary>
		GameObject btnGamepadToSelect;

		MissionData missionData;
		bool debug;

		/// <summary>
		/// Blocks a second ExecuteDeploy; only Populate clears it.
		/// </summary>
		bool isDeploying = false;
		
		public UIArkMechWindowDeployment()
		{
		}

		/// <summary>
		/// troopInfo is serialized but is overwritten here with the first match under the entity
		/// info panel.
		/// </summary>
		private void Awake()
		{
			missionPreview = GetComponentInChildren<UIArkMechDeployMissionPreview>();
			entityInfo = entityInfoPanel.transform.GetComponentInChildren<UIArkMechEntityInfo>();
			troopInfo = entityInfoPanel.transform.GetComponentInChildren<UIArkMechTroopInfo>();
		}

		/// <summary>
		/// Resets the whole screen for a mission, so it can be called again for a new mission
		/// without stale slots or selections.
		/// </summary>
		public void Populate(MissionData missionData)
		{
			isDeploying = false;
			this.missionData = missionData;

			techpriestContainer.Clear();
			techpriests.Clear();
			List<TechpriestData> techpriestDatas = SaveManager.Get().dataArk.team.techpriestsData;
			btnGamepadToSelect = null;
			// Always creates six slots. With four techpriests in the team, slots 4 and 5 get no
			// data, no selection callbacks and no hover events.
			for (int i = 0; i < 6; i++)
			{
				UIArkMechDeployTechpriest selection = Instantiate<UIArkMechDeployTechpriest>(techpriestSelectPrefab);
				selection.SetGameContext(GameContext<GameContextArkMissionDeployment>.Instance);
				// The first slot's button is kept for gamepad focus even when that slot is empty.
				if (i == 0)
					btnGamepadToSelect = selection.btnGamepad;
				if (techpriestDatas.Count > i)
				{
					TechpriestData data = techpriestDatas[i];
					selection.Setup(data);
					selection.onSelected += AddTechpriest;
					selection.onUnselected += RemoveTechpriest;

					UIPointerEvent pointerEvent = selection.gameObject.AddComponent<UIPointerEvent>();
					pointerEvent.onEnter = () => { OnEntityHover(selection.Data); };
					pointerEvent.onExit = () => { OnEntityOut(); };
				}
				techpriests.Add(selection);
				techpriestContainer.Push(selection.transform);
			}
			selectedTechpriests.Clear();

			troopContainer.Clear();
			troops.Clear();
			List<EntityData> troopDatas = SaveManager.Get().dataArk.team.GetBestAvailableTroops();
			for (int i = 0; i < troopDatas.Count; i++)
			{
				UIArkMechDeployTroopSlot selection = Instantiate<UIArkMechDeployTroopSlot>(troopSlotPrefab);
				selection.SetGameContext(GameContext<GameContextArkMissionDeployment>.Instance);
				if (troopDatas.Count > i)
				{
					EntityData data = troopDatas[i];
					int cost = data.baseData.deploymentCost;
					// The availability check runs when it is called and captures this troop's
					// cost: with 3 of 5 points used, a cost-2 troop passes (5 ≤ 5) but a cost-3
					// troop does not. RefreshCost is the change callback.
					selection.Setup(data,
					                () => { return GetDeploymentCapacityUsed() + cost <= missionData.GetDeploymentPoints(); },
					                RefreshCost);
					troops.Add(selection);

					UIPointerEvent pointerEvent = selection.gameObject.AddComponent<UIPointerEvent>();
					pointerEvent.onEnter = () => { OnEntityHover(selection.EntityData); };
					pointerEvent.onExit = () => { OnEntityOut(); };
				}
				troopContainer.Push(selection.transform);
			}

			canticleContainer.Clear();
			canticles.Clear();
			List<Canticle> canticleList = SaveManager.Get().dataArk.canticles.preSelected;
			// With no preselection, the first owned canticles, up to the Settings.Canticle count,
			// are added straight into the save's preselected list, so this default is kept in the
			// save.
			if (canticleList.Count == 0)
			{
				int i = 0;
				foreach (Canticle canticle in SaveManager.Get().dataArk.canticles.owneds)
				{
					canticleList.Add(canticle);
					i++;
					if (i >= SaveManager.Get().dataArk.Settings.Canticle)
						break;
				}
			}
			// Slot count comes from settings. Slots past the end of the list start empty through
			// Select(null).
			for (int i = 0; i < SaveManager.Get().dataArk.Settings.Canticle; i++)
			{
				UIArkMechDeployCanticle canticleSelection = Instantiate<UIArkMechDeployCanticle>(canticleSlotPrefab);
				if (i < canticleList.Count)
					canticleSelection.Select(canticleList[i]);
				else
					canticleSelection.Select(null);
				// The selection window gets the current choices and the slot's own Select as its
				// result callback; onChange writes the choice back to the save.
				canticleSelection.onClick = (UIArkMechDeployCanticle s) => { canticleSelectionWindow.Show(GetSelectedCanticle(), s.Select); };
				canticleSelection.onRollover = (UIArkMechDeployCanticle s) => { canticleSelectionWindow.Preview(s); };
				canticleSelection.onRollout = (UIArkMechDeployCanticle s) => { canticleSelectionWindow.UnPreview(); };
				canticleSelection.onChange = SaveCanticleSelection;

				canticles.Add(canticleSelection);
				canticleContainer.Push(canticleSelection.transform);
			}

			// Activated before RefreshCost and the preview are filled.
			gameObject.SetActive(true);

			RefreshCost();

			missionPreview.Populate(missionData);
		}

		public void Open()
		{
			GameContextSystem.AddLayer(GameContext<GameContextArkMissionDeployment>.Instance, GameContextSystem.INDEX.MAIN);
			missionPreview.Open();

			StartCoroutine(SelectObject());
		}

		/// <summary>
		/// Yields one frame before giving gamepad focus to the stored button.
		/// </summary>
		IEnumerator SelectObject()
		{
			yield return 0;
			ControllerManager.SetSelectedObject(btnGamepadToSelect);
		}

		public void Close()
		{
			// Also cancels a SelectObject that is still waiting for its frame.
			StopAllCoroutines();
			GameContextSystem.RemoveLayer(GameContext<GameContextArkMissionDeployment>.Instance, true);
			missionPreview.Close();
			entityInfoPanel.Close();
			deployConfirmWindow.Close();
			canticleSelectionWindow.Close();

			ArkMechanicusConfig.ResourceDataOwned = ArkMechanicusConfig.ResourceDataOwned;
		}

		void OnEntityHover(EntityData entity)
		{
			// A null entity opens no info panel.
			if (entity == null)
				return;

			entityInfoPanel.Open();
			// Techpriests use the entity view and everything else uses the troop view, so only one
			// of the two is ever visible.
			if (entity is TechpriestData)
			{
				entityInfo.gameObject.SetActive(true);
				troopInfo.gameObject.SetActive(false);

				entityInfo.Populate(entity);
			}
			else
			{
				entityInfo.gameObject.SetActive(false);
				troopInfo.gameObject.SetActive(true);

				troopInfo.Populate(entity);
			}
		}

		void OnEntityOut()
		{
			// Hides both views but leaves the panel itself open.
			troopInfo.gameObject.SetActive(false);
			entityInfo.gameObject.SetActive(false);
		}

		/// <summary>
		/// Capacity used is the sum of each selected techpriest's deployment cost and each troop
		/// slot's used capacity. It is compared with the mission's deployment points.
		/// </summary>
		int GetDeploymentCapacityUsed()
		{
			int result = 0;
			foreach (TechpriestData techpriestData in selectedTechpriests)
			{
				result += techpriestData.GetDeploymentCost();
			}

			foreach (UIArkMechDeployTroopSlot slot in troops)
			{
				result += slot.GetDeploymentCapacityUsed();
			}

			return result;
		}

		/// <summary>
		/// Only troop slots add to the resource cost; techpriests cost capacity but no resources.
		/// </summary>
		int CalculateMissionCost()
		{
			int result = 0;
			foreach (UIArkMechDeployTroopSlot slot in troops)
			{
				result += slot.GetMissionCost();
			}

			return result;
		}

		void RefreshCost()
		{
			foreach (UIArkMechDeployTroopSlot slot in troops)
			{
				slot.UpdateState();
			}

			int deploymentPoints = missionData.GetDeploymentPoints();
			int pointUsed = 0;
			// First pass: each army window is unlocked and cleaned, and any window at a position
			// at or past the deployment points is locked. With 5 points and 8 windows, windows 5
			// to 7 are locked. Children without the component are skipped and not counted.
			foreach (Transform trans in armyContainer.transform)
			{
				UIArkMechWindowDeployUnit window = trans.GetComponent<UIArkMechWindowDeployUnit>();
				if (window == null)
					continue;

				window.Unlock();
				window.Clean();
				if (pointUsed >= deploymentPoints)
					window.Lock();

				pointUsed++;
			}

			// Second pass: windows are filled by child index, techpriests first and then each
			// troop slot's entities. GetChild assumes the container has at least as many children
			// as there are units.
			pointUsed = 0;
			foreach (TechpriestData techpriestData in selectedTechpriests)
			{
				UIArkMechWindowDeployUnit window = armyContainer.transform.GetChild(pointUsed).GetComponent<UIArkMechWindowDeployUnit>();
				window.Populate(techpriestData, null, RemoveTechpriest);
				pointUsed ++;
			}

			foreach (UIArkMechDeployTroopSlot slot in troops)
			{
				foreach (EntityData entityData in slot.GetEntities())
				{
					UIArkMechWindowDeployUnit window = armyContainer.transform.GetChild(pointUsed).GetComponent<UIArkMechWindowDeployUnit>();
					// A troop slot may hold techpriest data, and its window then removes it
					// through RemoveTechpriest.
					TechpriestData data = entityData as TechpriestData;
					if (data != null)
						window.Populate(data, null, RemoveTechpriest);
					else
						window.Populate(entityData, null, RemoveTroop);
					pointUsed ++;
				}
			}

			int cost = CalculateMissionCost();
			// The preview shows resources after paying: 20 owned with a cost of 6 previews 14.
			ArkMechanicusConfig.PreviewResourceDataOwned = ArkMechanicusConfig.ResourceDataOwned - cost;
			missionCostHandler.Initialize(cost, true, true, false, false, null);

			// Deploy is enabled only with at least one techpriest and a cost no higher than the
			// resources owned.
			if (selectedTechpriests.Count == 0 || cost > ArkMechanicusConfig.ResourceDataOwned)
				deployButton.Enable(false);
			else
				deployButton.Enable(true);

			if (selectedTechpriests.Count != 0)
				techpriestErrorMessage.Hide();
			else
				techpriestErrorMessage.ShowInstant();
		}

		void AddTechpriest(UIArkMechDeployTechpriest slot, TechpriestData data)
		{
			// A duplicate is ignored, and a techpriest that would go over the capacity is refused
			// without selecting its slot. With 4 of 6 points used, a cost-3 techpriest is refused.
			if (selectedTechpriests.Contains(data))
				return;
			
			if (GetDeploymentCapacityUsed() + data.GetDeploymentCost() > missionData.GetDeploymentPoints())
				return;

			selectedTechpriests.Add(data);
			slot.Select();
			RefreshCost();
		}

		void RemoveTechpriest(TechpriestData techpriestData)
		{
			// Unselects the first slot holding this data. List.Remove does nothing if the data was
			// not selected, but the cost is still refreshed.
			foreach (UIArkMechDeployTechpriest slot in techpriests)
			{
				if (slot.Data == techpriestData)
				{
					slot.Unselect();
					break;
				}
			}
			selectedTechpriests.Remove(techpriestData);
			RefreshCost();
		}

		public bool HasTechpriest(TechpriestData data)
		{
			if (selectedTechpriests.Contains(data))
				return true;
			return false;
		}

		/// <summary>
		/// Checks resources only, not capacity: the current troop cost plus this troop's mission
		/// cost must not exceed what is owned. On failure it shows the error.
		/// </summary>
		public bool CanAddTroop(UIArkMechDeployTroopSlot troop)
		{
			int cost = CalculateMissionCost();
			cost += troop.EntityData.baseData.GetMissionDeploymentCost();
			if (cost > ArkMechanicusConfig.ResourceDataOwned)
			{
				DeployForbidden(ScriptLocalization.UI.DeployTroopsCostTooHigh);
				return false;
			}
			return true;
		}

		void RemoveTroop(EntityData entityData)
		{
			foreach (UIArkMechDeployTroopSlot slot in troops)
			{
				// Matches by the runtime type of the entity data, so the unit comes off the first
				// troop slot whose data has the same type.
				if (slot.EntityData.GetType() == entityData.GetType())
				{
					slot.Remove();
					break;
				}
			}
			RefreshCost();
		}

		bool IsDeploymentForbidden()
		{
			// The missing-techpriest check comes before the IsNaked check, so only one message
			// shows. Either one stops deployment.
			if (selectedTechpriests.Count == 0)
			{
				DeployForbidden(ScriptLocalization.UI.DeployAtLeastTechPriest);
				return true;
			}
			
			List<TechpriestData> nakedTechpriest = selectedTechpriests.FindAll((TechpriestData t) => { return t.IsNaked(); });
			if (nakedTechpriest.Count > 0)
			{
				DeployForbidden(ScriptLocalization.UI.DeployNakedConfirm);
				return true;
			}

			return false;
		}

		public void DeployForbidden(string message)
		{
			uiArkErrorMessage.Show(message);
			UIArkMechanicus.Glitch();

			// Hides both info views so the error is not covered.
			entityInfo.gameObject.SetActive(false);
			troopInfo.gameObject.SetActive(false);
		}

		public void Deploy()
		{
			if (IsDeploymentForbidden())
				return;
			
			ExecuteDeploy();
		}

		void ExecuteDeploy()
		{
			if (isDeploying)
				return;
			
			isDeploying = true;
			
			// The sector is only looked up through the mission window, so with no window no sector
			// panels are hidden.
			UIArkMechWindowMission missionWindow = UIArkMechanicus.GetWindow<UIArkMechWindowMission>();
			if (missionWindow != null)
				missionWindow.Hide();
			
			ArkMechSectorMission sector = missionWindow != null ? missionWindow.GetSector() as ArkMechSectorMission : null;
			if(sector != null)
			{
				sector.HideMissionDeployment();
				sector.HideMissionList();
			}

			UIArkMechanicus.instance.HideNavControl();
			UIArkMechanicus.instance.HideResources();
			FmodConfig.StopMusic(3f);
			
			// Saves the canticle choice before the window goes inactive.
			SaveCanticleSelection();

			// Close the window
			gameObject.SetActive(false);

			// With a story manager, the mission intro dialog plays first and LaunchDeploy runs as
			// its callback.
			if (UIArkMechanicus.storyManager != null)
            {
				UIArkMechanicus.storyManager.StartStory(missionData.mission.introDialog, LaunchDeploy);
			}
			else
				LaunchDeploy();
		}

		void LaunchDeploy()
		{
			// Counts a deployment for each techpriest, then builds the entity list: techpriests
			// first, then each troop slot's entities.
			UIArkMechanicus.uiTechpriestMission.Hide();

			List<Canticle> selectedCanticles = GetSelectedCanticle();

			List<EntityData> entities = new List<EntityData>();
			selectedTechpriests.ForEach(delegate(TechpriestData tp)
			{
				tp.statistics.AddDeployment();
			});
			entities.AddRange(selectedTechpriests.ConvertAll<EntityData>(delegate(TechpriestData t) { return t; }));
			foreach (UIArkMechDeployTroopSlot slot in troops)
			{
				entities.AddRange(slot.GetEntities());
			}

			// Pay the deployment
			ArkMechanicusConfig.ResourceDataOwned -= CalculateMissionCost();

			// Store the deployment config to the save
			Deployment deployment = new Deployment(entities, selectedCanticles, missionData.mission);
			// Carries the mission's awake gauge into the stored deployment.
			deployment.awakeGauge = missionData.awakeGauge;
			SaveManager.Get().dataArk.currentDeployment = deployment;

			// REPORT
			ReportLevelStart(deployment);

			// Debug
			if (debug)
			{
				// When debug is set, results are rolled at random and the meta state loads.
				// Unity's integer Range excludes the upper bound, so there are one or two pods.
				int pods = UnityEngine.Random.Range(1, 3);
				
				deployment.dataEarned = 0;
				deployment.dataEarned += UnityEngine.Random.Range(0, 3) * ZenveVik.AssetLibrary.AssetLibrary.Get<Mechanicus.Data.Libraries.MechanicusLibrary>().gameplayConfig.GetRewardNecronPropsScannedBlackstone(true);
				deployment.dataEarned += pods * ZenveVik.AssetLibrary.AssetLibrary.Get<Mechanicus.Data.Libraries.MechanicusLibrary>().gameplayConfig.rewardEventBlackstoneMin;
				deployment.dataEarned += UnityEngine.Random.Range(0, 3) * ZenveVik.AssetLibrary.AssetLibrary.Get<Mechanicus.Data.Libraries.MechanicusLibrary>().gameplayConfig.rewardEventBlackstoneMin;
				deployment.dataEarned += UnityEngine.Random.Range(0, 2) * ZenveVik.AssetLibrary.AssetLibrary.Get<Mechanicus.Data.Libraries.MechanicusLibrary>().gameplayConfig.rewardEventBlackstoneMin;

				// Success has a one in three chance (a roll of 0 out of 0 to 2).
				deployment.missionState = UnityEngine.Random.Range(0, 3) == 0 ? MissionData.MISSION_STATE.SUCCESS : MissionData.MISSION_STATE.FAILURE;
				foreach (EntityData entity in entities)
				{
					TechpriestData data = entity as TechpriestData;
					if (data != null)
					{
						if (deployment.techpriestResult == null)
							deployment.techpriestResult = new Dictionary<TechpriestData, Deployment.TechpriestDataResult>();
						
						deployment.techpriestResult[data] = new Deployment.TechpriestDataResult();
						// The rolled life is in [0, GetLife()) when the mission did not succeed
						// and 0 otherwise; dead is set whenever the stored life is zero.
						int minLife = deployment.missionState != MissionData.MISSION_STATE.SUCCESS ? UnityEngine.Random.Range(0, data.GetLife()) : 0;
						deployment.techpriestResult[data].currentLife = minLife;
						deployment.techpriestResult[data].dead = deployment.techpriestResult[data].currentLife == 0;
					}
					else
					{
						// Troop results are keyed by entity, and each entry adds a random life of
						// 0 to 2.
						if (!deployment.troopResult.ContainsKey(entity))
							deployment.troopResult[entity] = new Deployment.TroopDataResult();
						deployment.troopResult[entity].lifeCurrents.Add(UnityEngine.Random.Range(0, 3));
					}
				}

				deployment.stats = StatsContainer.GetRandom();
				// Three to five necrons per pod, so two pods give 6 to 10.
				int necronCount = pods * UnityEngine.Random.Range(3, 6);
				for (int i = 0; i < necronCount; i++)
				{
					deployment.stats.necronsKilled.Add(Mechanicus.Data.Entities.EntityDataBase.GetRandomEnemy());
				}

				// The awake value is 10 to 15 plus 2 to 4 per pod.
				deployment.awakeGauge.SetAwakeValue(UnityEngine.Random.Range(10, 16) + pods * UnityEngine.Random.Range(2, 5));
				
				// Launch debug mission resolution screen
				UILoading.Instance.GoTo(GameStateConfig.meta, null, true);
				return;
			}
			
			// Contexts are reset before the mission sector launches.
			GameContextSystem.ResetContexts();	// cleaning current context
			
			ArkMechSectorMission areaMission = ArkMechanicusManager.GetSector<ArkMechSectorMission>();
			if (areaMission != null) {
					areaMission.Launch ();

			}
		}

		void ReportLevelStart(Deployment deployment)
		{
			// Without a deployment or a mission, nothing is reported. troops_total counts troop
			// slots, not the units in them.
			if (deployment == null) return;
			if (deployment.Mission == null) return;
			
			Dictionary<string, object> levelParameters = new Dictionary<string, object>();
			levelParameters.Add("awakening", SaveManager.Get().dataArk.story.OverallNecronCountdown);
			levelParameters.Add("techpriests_total", selectedTechpriests == null ? 0 : selectedTechpriests.Count);
			levelParameters.Add("troops_total", troops == null ? 0 : troops.Count);
			levelParameters.Add("blackstone_remaining", ArkMechanicusConfig.ResourceDataOwned);

			// For some reason the analytics in this space of code
			// are configured around levels even though we are dealing with missions.
			Platform.Get().AnalyticsLevelStart(deployment.Mission.name, levelParameters);
		}

		/// <summary>
		/// Returns only non-empty slots, in slot order.
		/// </summary>
		List<Canticle> GetSelectedCanticle()
		{
			List<Canticle> canticles = new List<Canticle>();
			foreach (UIArkMechDeployCanticle slot in this.canticles)
			{
				if (slot.Canticle != null)
					canticles.Add(slot.Canticle);
			}
			
			return canticles;
		}

		void SaveCanticleSelection()
		{
			// Replaces the contents of the save's list in place rather than assigning a new list.
			List<Canticle> preSelectedCanticle = SaveManager.Get().dataArk.canticles.preSelected;
			preSelectedCanticle.Clear();
			preSelectedCanticle.AddRange(GetSelectedCanticle());
		}
	}
}
