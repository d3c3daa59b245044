/*
 * Drives the hub screen where one techpriest from the save's team is customized. Select caches the
 * techpriest at techpriestIndex and shows only its model. It fills the equipment slots, info
 * panel, skills, storage and skill tree, then subscribes refreshes to skill tree changes. Plugging
 * and unplugging equipment update the save data first and then the UI. The skill tree toggles over
 * the slots and storage, and the remaining methods switch input contexts for controller
 * navigation. Leave removes the subscriptions from the cached techpriest and closes the panels.
 */
using Mechanicus.ArkMechanicus.Entities;
using UnityEngine;
using System.Collections.Generic;
using ZenveVik.Utils;
using UnityEngine.UI;
using Node = Mechanicus.ArkMechanicus.Entities.SkillTreeModel.Node;
using Mechanicus.Data.Customizations;
using Mechanicus.Dungeon.Data.Equipments;
using I2.Loc;
using DG.Tweening;
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.HUD;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Contexts;
using Mechanicus.Saves;
using JetBrains.Annotations;
using ZenveVik.GameSystems.Contexts;

namespace Mechanicus.ArkMechanicus.UI
{
	public class UIArkMechWindowCustomization : MonoBehaviour, IArkMechWindow, IUISkillMetaContainer
	{
		/// <summary>
		/// Cached by Select, and Leave unsubscribes from it. The Refresh methods instead read the
		/// team list again by techpriestIndex.
		/// </summary>
		public TechpriestData techpriestData;
		public int techpriestIndex;
		public HUDTextInfo hudTextInfoTechpriestCustomization;

		public UIArkMechSkillTree skillTree;
		public UISkillsMeta skills;
		[SerializeField]	private UIArkMechEntityInfo entityInfo;

		[SerializeField]	private Image imgBG;
		[SerializeField]	private GameObject containerCustomizationSlots;
		[SerializeField]	private List<UIArkMechCustomizationSlot> techpriestCustomizationSlots;

		[SerializeField]	private UIPanel entityInfoPanel;

		[SerializeField]	private UIArkMechCustomizationStorage storage;


		[SerializeField]	private UIArkErrorMessage uiArkErrorMessage;
		[SerializeField] private GameObject FirstObjectDiscipline;
		[SerializeField] private GameObject FirstObjectSlots;


		private void Awake()
		{
			skillTree.SetOnDialogCancel(FocusFirstItemDiscipline);
			// Replaces any serialized reference with the first matching component found on this
			// object or its children.
			entityInfo = GetComponentInChildren<UIArkMechEntityInfo>();
			hudTextInfoTechpriestCustomization.Initialize();
		}


		#region INTERFACES

		void IArkMechWindow.Init()
		{
			storage.Refresh(null);
		}

		bool IArkMechWindow.IsEnable()
		{
			return GetGameObject().activeInHierarchy;
		}

		void IArkMechWindow.BeforeOpen()
		{
		}

		void IArkMechWindow.Select()
		{
			// A negative index leaves everything unchanged, including the cached techpriest and
			// its subscriptions.
			if (techpriestIndex<0)
			{
				return;
			}
			techpriestData = SaveManager.Get().dataArk.team.techpriestsData[techpriestIndex];

			// Hides every team model except the selected one; null members and members without a
			// model are skipped.
			foreach (TechpriestData techpriest in SaveManager.Get().dataArk.team.techpriestsData)
			{
				bool isCurrentTechpriest = techpriestData == techpriest;
				if (techpriest != null && techpriest.GetModel() != null)
					techpriest.GetModel().gameObject.SetActive(isCurrentTechpriest);

			}
			GameContextSystem.SetContext(GameContext<GameContextArkCohortCustomize>.Instance, GameContextSystem.INDEX.MAIN);

			containerCustomizationSlots.SetActive(true);

			techpriestData.UnlistenSkillTree();
			foreach (var customizationSlot in techpriestCustomizationSlots)
				customizationSlot.Init(techpriestData.GetEquipment(customizationSlot.slot));

			entityInfoPanel.Open();
			storage.Open();

			RefreshEntityInfo();
			RefreshSkills();
			
			storage.Refresh(techpriestData);
			skillTree.Populate(techpriestData);

			// Added after the initial refreshes. A second Select without a Leave in between adds
			// each handler again.
			techpriestData.OnSkillTreeDataChanged += RefreshSkills;
			techpriestData.OnSkillTreeDataChanged += RefreshStorage;
			ControllerManager.SetSelectedObject(FirstObjectSlots);
		}

		#endregion

		public void FocusFirstItemDiscipline()
		{
			ControllerManager.SetSelectedObject(FirstObjectDiscipline);
		}

		#region BUTTONS
		/// <summary>
		/// Works as a toggle: if the tree is already open it closes it, with sound. Opening hides
		/// the slots and storage and fades the background to 0.95 opacity over 0.5 seconds.
		/// </summary>
		public void OpenSkillTree()
		{
			if (skillTree.state == UIArkMechSkillTree.STATE.OPEN)
			{
				CloseSkillTree();
				return;
			}
			this.gameObject.SafePlayOneShot("event:/UI/UI_HUB/M_UI_Bouton_SkillTree");

			containerCustomizationSlots.SetActive(false);
			storage.Close();

			skillTree.Open();

			imgBG.gameObject.SetActive(true);
			// Stops a fade-out still running from a previous close, so its OnComplete cannot
			// deactivate the background that is being shown.
			imgBG.DOKill();
			imgBG.DOFade(0.95f, 0.5f);

			UITutoStoryManager.Instance.TryOpen(UITutoStoryManager.POSITION.MIDDLE, AssetLibrary.Get<StoryLibrary>().tutoHubSkills.messages, SaveManager.Get().dataArk.story.tutoHubSkills);
		}

		public void CloseSkillTree()
		{
			CloseSkillTree(true);
		}

		/// <summary>
		/// Leave passes false here so leaving the window is silent. Skill info is hidden through
		/// the window that UIArkMechanicus returns rather than through this instance's skills
		/// field.
		/// </summary>
		public void CloseSkillTree(bool soundFx)
		{
			if (soundFx) gameObject.SafePlayOneShot("event:/UI/UI_HUB/M_UI_Bouton_CLOSE_SkillTree");

			UIArkMechWindowCustomization customization = UIArkMechanicus.GetWindow<UIArkMechWindowCustomization>();
			customization.skills.HideSkillInfo();

			containerCustomizationSlots.SetActive(true);

			skillTree.Close();
			storage.Open();

			imgBG.DOKill();
			// The background is deactivated only when the fade-out completes; a later open kills
			// this tween first.
			imgBG.DOFade(0f, 0.5f).OnComplete(() =>
			{
				imgBG.gameObject.SetActive(false);
			});

			UITutoStoryManager.Instance.TryOpen(UITutoStoryManager.POSITION.MIDDLE, AssetLibrary.Get<StoryLibrary>().TutoHubEquipItem.messages, SaveManager.Get().dataArk.story.tutoHubEquipItem);
		}
		#endregion

		/// <summary>
		/// Casts the sector to the customization sector. The level-up runs as a coroutine owned by
		/// this window, so it stops if this GameObject is deactivated.
		/// </summary>
		public void LevelUp()
		{
			ArkMechSectorCustomization customization = GetSector() as ArkMechSectorCustomization;
			StartCoroutine(customization.LevelUp());
		}

		/// <summary>
		/// Keeps the order of techpriestCustomizationSlots. A UI slot is added once for each
		/// matching entry, so duplicates in the input give duplicates in the result.
		/// </summary>
		public List<UIArkMechCustomizationSlot> GetCustomizationSlot(List<SLOT> slots)
		{
			List<UIArkMechCustomizationSlot> uiSlots = new List<UIArkMechCustomizationSlot>();
			foreach (UIArkMechCustomizationSlot uicustomizationSlot in techpriestCustomizationSlots)
			{
				foreach (SLOT slot in slots)
				{
					if (uicustomizationSlot.slot == slot)
					{
						uiSlots.Add(uicustomizationSlot);
					}
				}
			}
			return uiSlots;
		}
		
		#region SLOTS

		/// <summary>
		/// Checks run in this order: no equipment, already plugged, slot occupied, then energy.
		/// Only the last two show an error, and only when silent is false. Example: with 3 energy
		/// left for the slot and a plug cost of 4, 3 &lt; 4 and the plug is refused; a cost of 3
		/// passes.
		/// </summary>
		public bool CanPlug(UIEquipment uiEquipment, UIArkMechCustomizationSlot customizationSlot, bool silent)
		{
			if (uiEquipment == null) return false;

			if (uiEquipment.state == UIEquipment.STATE.PLUGGED)
				return false;

			if (customizationSlot.UiEquipment != null)
			{
				if (!silent) PlugForbidden(ScriptLocalization.HUB.Customization_EquipmentEquip_Used);
				return false;
			}

			int remainingEnergyForSlot = techpriestData.GetRemainingEnergyForSlot(customizationSlot.slot);
			int requiredEnergy = uiEquipment.iEquipment.Get<EquipmentBehaviourModelCustomizeTechpriest>().GetPlugCost();
			if (remainingEnergyForSlot < requiredEnergy)
			{
				if (!silent) PlugForbidden(ScriptLocalization.HUB.Customization_EquipmentEquip_Forbidden);
				return false;
			}

			return true;
		}
		
		public bool PlugItemToTechpriest(UIEquipment uiEquipment, UIArkMechCustomizationSlot customizationSlot)
		{
			if (!CanPlug(uiEquipment, customizationSlot, false)) return false;
			
			int requiredEnergy = uiEquipment.iEquipment.Get<EquipmentBehaviourModelCustomizeTechpriest>().GetPlugCost();
			// An augment is counted in the statistics only when its plug cost is above zero.
			if (requiredEnergy > 0) techpriestData.statistics.AddAugmentEquipped();

			// The save data is changed before the UI slot, so the refreshes below read the new
			// customization.
			techpriestData.AddCustomization(customizationSlot.slot, uiEquipment.iEquipment.GetRefEquipment());

			customizationSlot.Equip(uiEquipment);
			
			RefreshEntityInfo();
			RefreshSkills();
			
			// With TechWeaponOne on, the storage is rebuilt first and focus moves to its first
			// element afterwards, through InvokeFunction with the argument 2.
			if (SaveManager.Get().dataArk.Settings.TechWeaponOne)
			{
				RefreshStorage();
				CoroutineUtils.InvokeFunction(this, () =>
				{
					if (storage.firstObjectStorage != null)
						ControllerManager.SetSelectedObject(storage.firstObjectStorage);
				}, 2);
			}
			return true;
		}
		
		public void PlugForbidden(string message)
		{
			uiArkErrorMessage.Show(message);
			UIArkMechanicus.Glitch(null);
		}

		/// <summary>
		/// Unlike plugging, no check runs here. Without TechWeaponOne the storage is not rebuilt
		/// and focus moves to its first element at once.
		/// </summary>
		public void UnPlugItemToTechpriest([NotNull] UIArkMechCustomizationSlot customizationSlot)
		{
			techpriestData.RemoveCustomization(customizationSlot.slot);

			customizationSlot.UnEquip();

			RefreshEntityInfo();
			RefreshSkills();
			
			if (SaveManager.Get().dataArk.Settings.TechWeaponOne)
			{
				RefreshStorage();
				CoroutineUtils.InvokeFunction(this, () =>
				{
					if (storage.firstObjectStorage != null)
					{
						ControllerManager.SetSelectedObject(storage.firstObjectStorage);
					}
				}, 2);
			}
			else if(storage.firstObjectStorage != null)
			{
				ControllerManager.SetSelectedObject(storage.firstObjectStorage);
			}
			
		}

		#endregion

		#region DATA
		/// <summary>
		/// Reads by index from the save, so it follows techpriestIndex even after it has moved away
		/// from the cached techpriest.
		/// </summary>
		private void RefreshEntityInfo()
		{
			TechpriestData techpriestData = SaveManager.Get().dataArk.team.techpriestsData[techpriestIndex];
			entityInfo.Populate(techpriestData);
		}

		private void RefreshSkills()
		{
			TechpriestData techpriestData = SaveManager.Get().dataArk.team.techpriestsData[techpriestIndex];
			skills.Populate(techpriestData);
		}

		private void RefreshStorage()
		{
			storage.Refresh(SaveManager.Get().dataArk.team.techpriestsData[techpriestIndex]);
		}
		#endregion

		void IArkMechWindow.Leave()
		{
			// Unsubscribing uses the techpriest cached by Select, so it still reaches the previous
			// techpriest after the index changes.
			GameContextSystem.ResetContexts(GameContext<GameContextArkCohortCustomize>.Instance);

			// Falls back to the indexed techpriest only when Select never cached one.
			TechpriestData techpriestData = this.techpriestData ?? SaveManager.Get().dataArk.team.techpriestsData[techpriestIndex];
			techpriestData.OnSkillTreeDataChanged -= RefreshSkills;
			techpriestData.OnSkillTreeDataChanged -= RefreshStorage;
			techpriestData.UnlistenSkillTree();

			this.CloseSkillTree(false);

			entityInfoPanel.Close();
			storage.Close();
		}


		#region GETS
		public GameObject GetGameObject() => gameObject;
		public IArkMechSector GetSector() => ArkMechanicusManager.GetSector<ArkMechSectorCustomization>();
		UISkillsMeta IUISkillMetaContainer.GetSkillsMeta() => skills;
		#endregion
		
		#region BUTTON_ACTIONS
		/// <summary>
		/// Steps back with wraparound: with 4 techpriests, index 0 becomes 3. It plays a generic
		/// sound, then the newly selected techpriest's own selection sound, and redisplays this
		/// window.
		/// </summary>
		public void OnClickBtnPrevTechpriest()
		{
			this.gameObject.SafePlayOneShot("event:/UI/M_UI_Hub_selection_Personnage_pour_Customisation");

			techpriestIndex--;
			techpriestIndex = techpriestIndex >= 0 ? techpriestIndex : SaveManager.Get().dataArk.team.techpriestsData.Count - 1;
			this.gameObject.SafePlayOneShot(SaveManager.Get().dataArk.team.techpriestsData[techpriestIndex].info.sfxSelectionHub);
		
			UIArkMechanicus.DisplaySectorUI(this);
		}

		/// <summary>
		/// Steps forward with wraparound: with 4 techpriests, index 3 becomes 0.
		/// </summary>
		public void OnClickBtnNextTechpriest()
		{
			this.gameObject.SafePlayOneShot("event:/UI/M_UI_Hub_selection_Personnage_pour_Customisation");

			techpriestIndex++;
			techpriestIndex = techpriestIndex < SaveManager.Get().dataArk.team.techpriestsData.Count ? techpriestIndex : 0;
			this.gameObject.SafePlayOneShot(SaveManager.Get().dataArk.team.techpriestsData[techpriestIndex].info.sfxSelectionHub);
		
			UIArkMechanicus.DisplaySectorUI(this);
		}
		#endregion

		#region CONTEXT

		/// <summary>
		/// The Reset methods clear all contexts before setting the main one, whereas the GoTo
		/// methods set the main context over the current state. All of them run inside
		/// CoroutineUtils.InvokeFunction on this window.
		/// </summary>
		public void ResetToCustomize()
		{
			CoroutineUtils.InvokeFunction(this, () =>
			{
				GameContextSystem.ResetContexts(true);
				GameContextSystem.SetContext(GameContext<GameContextArkCohortCustomize>.Instance, GameContextSystem.INDEX.MAIN);
			});
		}

		public void ResetToDiscipline()
		{
			CoroutineUtils.InvokeFunction(this, () =>
			{
				GameContextSystem.ResetContexts(true);
				GameContextSystem.SetContext(GameContext<GameContextArkCohortCustomizeDiscipline>.Instance,
				                             GameContextSystem.INDEX.MAIN);
			});
		}

		public void GoToDisciplineMenu()
		{
			CoroutineUtils.InvokeFunction(this, () =>
			{
				GameContextSystem.SetContext(GameContext<GameContextArkCohortCustomizeDiscipline>.Instance,
				                             GameContextSystem.INDEX.MAIN);
				ControllerManager.SetSelectedObject(FirstObjectDiscipline);
			});
		}

		public void GoToSlotsMenu()
		{
			CoroutineUtils.InvokeFunction(this, () =>
			{
				GameContextSystem.SetContext(GameContext<GameContextArkCohortCustomize>.Instance,
					GameContextSystem.INDEX.MAIN);
				ControllerManager.SetSelectedObject(FirstObjectSlots);
			});
		}

		public void GoToSkillMenu()
		{
			CoroutineUtils.InvokeFunction(this, () =>
			{
				GameContextSystem.SetContext(GameContext<GameContextArkCohortCustomizeSkill>.Instance,
				                             GameContextSystem.INDEX.MAIN);
				skills.SelectAvailableSkill();
			});
		}

		/// <summary>
		/// Removes the unlock context as a layer, matching GoToDisciplineUnlockMenu, which adds it
		/// as a layer.
		/// </summary>
		public void CloseUnlockMenu()
		{
			CoroutineUtils.InvokeFunction(this, () =>
			{
				GameContextSystem.RemoveLayer(GameContext<GameContextArkCohortCustomizeDisciplineUnlock>.Instance, true);
			});
		}

		/// <summary>
		/// Unlike GoToDisciplineUnlockMenu, this sets the unlock context as the main context
		/// instead of layering it.
		/// </summary>
		public void GoToUnlockMenu()
		{
			CoroutineUtils.InvokeFunction(this, () =>
			{
				GameContextSystem.SetContext(GameContext<GameContextArkCohortCustomizeDisciplineUnlock>.Instance,
				                             GameContextSystem.INDEX.MAIN);
				skills.SelectAvailableSkill();
			});
		}

		public void GoToDisciplineUnlockMenu()
		{
			CoroutineUtils.InvokeFunction(this, () =>
			{
				GameContextSystem.AddLayer(GameContext<GameContextArkCohortCustomizeDisciplineUnlock>.Instance,
				                            GameContextSystem.INDEX.MAIN);
			});
		}

		public void GoBackToDisciplineMenu()
		{
			CoroutineUtils.InvokeFunction(this, () =>
			{
				GameContextSystem.RemoveLayer(GameContext<GameContextArkCohortCustomizeDisciplineUnlock>.Instance, true);
				ControllerManager.SetSelectedObject(FirstObjectDiscipline);
			});
		}

		/// <summary>
		/// Focus is chosen by AutoSelectObject rather than set to a fixed first object.
		/// </summary>
		public void GoBackToCustomizeMenu()
		{
			CoroutineUtils.InvokeFunction(this, () =>
			{
				GameContextSystem.ResetContexts(true);
				GameContextSystem.SetContext(GameContext<GameContextArkCohortCustomize>.Instance,
				                             GameContextSystem.INDEX.MAIN);
				ControllerManager.AutoSelectObject();
			});
		}

		#endregion

		
	}
}
