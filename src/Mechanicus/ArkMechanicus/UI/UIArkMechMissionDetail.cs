/*
 * Fills the mission detail panel for one chosen mission and keeps it in step with the ark's
 * mission-select input layer. Open and Close push and pop that layer, and Open waits one frame
 * before auto-selecting a control. Populate rebuilds every part of the panel from a MissionData,
 * the save's pending story rewards and the asset libraries, in this order: giver, objectives,
 * rewards, sector, the optional list of other missions, the necron preview and the difficulty.
 * Buttons in the mission list call OnMissionSelect, which runs Populate again for the picked
 * mission and then raises onMissionChange for outside listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;
using I2.Loc;
using JetBrains.Annotations;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Contexts;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.UI;
using Mechanicus.Saves;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.ArkMechanicus.UI
{
	public class UIArkMechMissionDetail : UIPanel
	{
		/// <summary>
		/// Set by Populate to the mission shown now; it stays null until the first Populate call.
		/// </summary>
		public MissionData currentMissionData;

		[SerializeField]
		private Image missionGiverPortrait;

		[SerializeField]
		private TextMeshProUGUI txtObjective;

		[SerializeField]
		private TextMeshProUGUI missionDescription;

		[SerializeField]
		private TextMeshProUGUI missionTitle;

		[SerializeField]
		private UIReward prefabReward;

		[SerializeField]
		private RectTransform rewardContainer;

		[SerializeField]
		private TextMeshProUGUI missionDifficulty;

		[SerializeField]
		private TextMeshProUGUI sectorName;

		public Image imgSector;

		[SerializeField]
		private UIPrefabContainer missionListContainer;

		[SerializeField]
		private UIStateButton missionSelectButton;

		[SerializeField]
		private TextMeshProUGUI characterName;

		[SerializeField]
		private GameObject containerNecron;

		[SerializeField]
		private UIArkMechMissionDetailNecronItem prefabNecron;

		/// <summary>
		/// The list given to the last Populate; OnMissionSelect passes it back so later repopulates
		/// keep the same choices.
		/// </summary>
		private List<MissionData> availableMissions;

		/// <summary>
		/// Raised after a list button has switched the panel to another mission, with that mission
		/// as argument.
		/// </summary>
		public Action<MissionData> onMissionChange;

		public override void Open(bool instant = false)
		{
			// The layer is removed before it is added, so reopening an already open panel adds it
			// again instead of stacking it on top of itself.
			GameContextSystem.RemoveLayer(GameContext<GameContextArkMissionSelect>.Instance, true);
			GameContextSystem.AddLayer(GameContext<GameContextArkMissionSelect>.Instance, GameContextSystem.INDEX.MAIN);
			base.Open(instant);
			// SelectObject auto-selects a control one frame later; Close stops it if the panel
			// shuts before that frame.
			StartCoroutine(SelectObject());
		}

		public override void Close(bool instant = false)
		{
			base.StopAllCoroutines();
			GameContextSystem.RemoveLayer(GameContext<GameContextArkMissionSelect>.Instance, true);
			base.Close(instant);
		}

		/// <summary>
		/// createMissionListButton decides whether the list of other missions is rebuilt; when it
		/// is false, any list buttons already built are left as they are.
		/// </summary>
		public void Populate(MissionData missionData, Character missionGiver, List<MissionData> availableMissions, bool createMissionListButton)
		{
			currentMissionData = missionData;
			this.availableMissions = availableMissions;
			missionGiverPortrait.sprite = missionGiver.portrait;
			missionGiverPortrait.material = missionGiver.matPortrait;
			characterName.text = I2LocalizationManager.TranslateAndFormat(missionGiver.name);
			missionDescription.text = I2LocalizationManager.TranslateAndFormat(missionData.mission.missionDescription);
			missionTitle.text = I2LocalizationManager.TranslateAndFormat(missionData.mission.missionName);
			// Objectives are appended one per line as "- NAME", upper-cased; a mission with no
			// objectives leaves the field blank.
			txtObjective.text = string.Empty;
			foreach (ObjectiveDungeon objective in missionData.mission.GetObjectives())
			{
				TextMeshProUGUI textMeshProUGUI = txtObjective;
				textMeshProUGUI.text = textMeshProUGUI.text + "- " + objective.GetName().ToUpper() + "\n";
			}
			// Old reward items are removed from the last child backwards. Destroy takes effect
			// only at the end of the frame, so the container still counts them until then.
			for (int num = rewardContainer.childCount - 1; num >= 0; num--)
			{
				UnityEngine.Object.Destroy(rewardContainer.GetChild(num).gameObject);
			}
			// Blueprint, ship skill and troop rewards come from the save's pending list for this
			// mission, so a reward of these kinds that the save no longer lists is not shown.
			foreach (Blueprint rewardBlueprint in SaveManager.Get().dataArk.story.GetPendingMissionRewardBlueprints(missionData.mission))
			{
				MissionRewardBlueprint data = new MissionRewardBlueprint(rewardBlueprint);
				UIReward uIReward = UnityEngine.Object.Instantiate(prefabReward);
				uIReward.SetGameContext(GameContext<GameContextArkMissionSelect>.Instance);
				// Passing false keeps the prefab's local layout instead of its world position when
				// it moves under the container.
				uIReward.GetComponent<RectTransform>().SetParent(rewardContainer, false);
				uIReward.transform.localPosition = Vector3.zero;
				uIReward.Setup(data, false);
			}
			foreach (ShipSkill rewardShipSkill in SaveManager.Get().dataArk.story.GetPendingMissionRewardShipSkills(missionData.mission))
			{
				MissionRewardShipSkill data2 = new MissionRewardShipSkill(rewardShipSkill);
				UIReward uIReward2 = UnityEngine.Object.Instantiate(prefabReward);
				uIReward2.SetGameContext(GameContext<GameContextArkMissionSelect>.Instance);
				uIReward2.GetComponent<RectTransform>().SetParent(rewardContainer, false);
				uIReward2.transform.localPosition = Vector3.zero;
				uIReward2.Setup(data2, false);
			}
			foreach (TroopBlueprint rewardTroopBlueprint in SaveManager.Get().dataArk.story.GetPendingMissionRewardTroopBlueprints(missionData.mission))
			{
				MissionRewardTroop data3 = new MissionRewardTroop(rewardTroopBlueprint);
				UIReward uIReward3 = UnityEngine.Object.Instantiate(prefabReward);
				uIReward3.SetGameContext(GameContext<GameContextArkMissionSelect>.Instance);
				uIReward3.GetComponent<RectTransform>().SetParent(rewardContainer, false);
				uIReward3.transform.localPosition = Vector3.zero;
				uIReward3.Setup(data3, false);
			}
			foreach (MissionReward reward in missionData.mission.GetRewards())
			{
				// The three kinds already taken from the save are skipped here so they are not
				// shown twice; every other reward comes straight from the mission.
				if (!(reward is MissionRewardBlueprint) && !(reward is MissionRewardShipSkill) && !(reward is MissionRewardTroop))
				{
					UIReward uIReward4 = UnityEngine.Object.Instantiate(prefabReward);
					uIReward4.SetGameContext(GameContext<GameContextArkMissionSelect>.Instance);
					uIReward4.GetComponent<RectTransform>().SetParent(rewardContainer, false);
					uIReward4.transform.localPosition = Vector3.zero;
					uIReward4.Setup(reward, false);
				}
			}
			SectorConfig sectorConfig = AssetLibrary.Get<MechanicusLibrary>().GetSectorConfig(missionData.mission.tileset);
			// With no sector config the raw tileset value goes into the sector text. The color and
			// sprite lookups below run in both cases.
			if (sectorConfig != null)
			{
				sectorName.text = I2LocalizationManager.Format(I2.Loc.ScriptLocalization.HUB.Mission_Sector, I2LocalizationManager.TranslateAndFormat(sectorConfig.sectorName)).ToUpper();
			}
			else
			{
				sectorName.text = I2LocalizationManager.Format(I2.Loc.ScriptLocalization.HUB.Mission_Sector, missionData.mission.tileset).ToUpper();
			}
			sectorName.color = AssetLibrary.Get<MechanicusLibrary>().GetSectorColor(missionData.mission.tileset);
			imgSector.sprite = AssetLibrary.Get<MechanicusLibrary>().GetSectorSprite(missionData.mission.tileset);
			if (createMissionListButton)
			{
				// A list is built only when there is more than one mission to pick from; with one
				// mission, or none, it is hidden.
				if (this.availableMissions.Count > 1)
				{
					missionListContainer.gameObject.SetActive(true);
					missionListContainer.Clear();
					foreach (MissionData iMissionData in availableMissions)
					{
						UIStateButton uIStateButton = UnityEngine.Object.Instantiate(missionSelectButton);
						Mission IMission = iMissionData.mission;
						// Each button's handler captures its own iMissionData, so pressing it
						// shows that mission.
						uIStateButton.OnPressed += delegate
						{
							OnMissionSelect(iMissionData);
						};
						uIStateButton.GetComponentInChildren<TextMeshProUGUI>().text = I2LocalizationManager.TranslateAndFormat(IMission.missionName);
						missionListContainer.Push(uIStateButton.transform);
					}
				}
				else
				{
					missionListContainer.gameObject.SetActive(false);
				}
			}
			// Old necron items are destroyed before the new ones are added, just as the rewards
			// were.
			foreach (Transform item in containerNecron.transform)
			{
				UnityEngine.Object.Destroy(item.gameObject);
			}
			// Counts necron items made so far; it stops the loop once eight have been made.
			int num2 = 0;
			foreach (EntityDataBase.TYPE availableNecronType in missionData.mission.GetAvailableNecronTypes())
			{
				// The five lord types are left out once the save marks their story mission as
				// done.
				if (availableNecronType == EntityDataBase.TYPE.NECRON_LORD_AGROLEKH && SaveManager.Get().dataArk.story.IsMissionDone(AssetLibrary.Get<StoryLibrary>().lordAgrolekhMission))
				{
					continue;
				}
				if (availableNecronType == EntityDataBase.TYPE.NECRON_LORD_EKROPIS && SaveManager.Get().dataArk.story.IsMissionDone(AssetLibrary.Get<StoryLibrary>().lordEkropisMission))
				{
					continue;
				}
				if (availableNecronType == EntityDataBase.TYPE.NECRON_LORD_UBJAO && SaveManager.Get().dataArk.story.IsMissionDone(AssetLibrary.Get<StoryLibrary>().lordUbjaoMission))
				{
					continue;
				}
				if (availableNecronType == EntityDataBase.TYPE.NECRON_LORD_MHELOB && SaveManager.Get().dataArk.story.IsMissionDone(AssetLibrary.Get<StoryLibrary>().lordMhelobMission))
				{
					continue;
				}
				if (availableNecronType == EntityDataBase.TYPE.NECRON_LORD_NEFTUSK && SaveManager.Get().dataArk.story.IsMissionDone(AssetLibrary.Get<StoryLibrary>().lordNeftuskMission))
				{
					continue;
				}
				EntityControllableDataBase config = AssetLibrary.Get<MechanicusLibrary>().necronsConfig.GetConfig(availableNecronType);
				// Types with no config are skipped and do not count toward the limit. For example,
				// with ten types where one lord is done and one has no config, the first eight of
				// the other eight are shown.
				if (!(config == null))
				{
					UIArkMechMissionDetailNecronItem uIArkMechMissionDetailNecronItem = UnityEngine.Object.Instantiate(prefabNecron, containerNecron.transform);
					uIArkMechMissionDetailNecronItem.Populate(config, availableNecronType);
					uIArkMechMissionDetailNecronItem.SetGameContext(GameContext<GameContextArkMissionSelect>.Instance);
					num2++;
					if (num2 == 8)
					{
						break;
					}
				}
			}
			// VERY_EASY and EASY share one color, as do VERY_HARD and IMPOSSIBLE. A value that
			// matches no case keeps the text and color from the last mission shown.
			switch (missionData.mission.GetDifficulty())
			{
			case BattleManager.DIFFICULTY.VERY_EASY:
				missionDifficulty.text = I2.Loc.ScriptLocalization.UI.Difficulty_Very_Easy;
				missionDifficulty.color = new Color(0.40784314f, 0.7372549f, 10f / 255f);
				break;
			case BattleManager.DIFFICULTY.EASY:
				missionDifficulty.text = I2.Loc.ScriptLocalization.UI.Difficulty_Easy;
				missionDifficulty.color = new Color(0.40784314f, 0.7372549f, 10f / 255f);
				break;
			case BattleManager.DIFFICULTY.MEDIUM:
				missionDifficulty.text = I2.Loc.ScriptLocalization.UI.Difficulty_Medium;
				missionDifficulty.color = new Color(0.8745098f, 217f / 255f, 10f / 255f);
				break;
			case BattleManager.DIFFICULTY.HARD:
				missionDifficulty.text = I2.Loc.ScriptLocalization.UI.Difficulty_Hard;
				missionDifficulty.color = new Color(0.8745098f, 76f / 255f, 10f / 255f);
				break;
			case BattleManager.DIFFICULTY.VERY_HARD:
				missionDifficulty.text = I2.Loc.ScriptLocalization.UI.Difficulty_Very_Hard;
				missionDifficulty.color = new Color(0.8745098f, 10f / 255f, 10f / 255f);
				break;
			case BattleManager.DIFFICULTY.IMPOSSIBLE:
				missionDifficulty.text = I2.Loc.ScriptLocalization.UI.Difficulty_Impossible;
				missionDifficulty.color = new Color(0.8745098f, 10f / 255f, 10f / 255f);
				break;
			}
			FmodExtensions.SafePlayOneShot(base.gameObject, "event:/UI/UI_HUB/M_UI_apparition_Titre_de_Mission");
		}

		private IEnumerator SelectObject()
		{
			// Yielding 0 makes the coroutine wait one frame, so the auto-select runs after the
			// frame in which the panel was opened.
			yield return 0;
			ControllerManager.AutoSelectObject();
		}

		/// <summary>
		/// The panel is rebuilt with the picked mission's own giver. Passing false keeps the list
		/// buttons in place, including the one that was just pressed.
		/// </summary>
		private void OnMissionSelect(MissionData missionData)
		{
			Populate(missionData, missionData.mission.missionGiver, availableMissions, false);
			if (onMissionChange != null)
			{
				onMissionChange(missionData);
			}
		}
	}
}
