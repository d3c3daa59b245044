/*
 * Builds the scrollable list of blueprints that can be dragged onto a techpriest's slots. Refresh
 * clears the container and pushes a weapons category for blueprints with a hands or weapon slot, a
 * support category for backpack or tentacle slots, and then one category for each branch of the
 * given techpriest's skill tree. When the TechWeaponOne setting is on, the first two categories
 * leave out any blueprint whose reference equipment a team techpriest already has. While any
 * equipment is dragged, the scroll view is switched off so the drag does not scroll it. After each
 * refresh a coroutine records the first interactable button and rebuilds the scroll layouts.
 */
using ZenveVik.Utils.I2Localization;
namespace Mechanicus.ArkMechanicus.UI
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using ZenveVik.AssetLibrary;
    using ZenveVik.GameSystems.Ui;
    using DG.Tweening;
    using I2.Loc;
    using Mechanicus.ArkMechanicus.Entities;
    using Mechanicus.ArkMechanicus.Libraries;
    using Mechanicus.Data.Customizations;
    using Mechanicus.Dungeon.Data.Equipments;
    using Mechanicus.Saves;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class UIArkMechCustomizationStorage : UIPanel
    {
        public UIPrefabContainer storageContainer;
        public UIArkMechCustomizationStorageCategory categoryPrefab;
        public Sprite imgSectionWeaponsBG;
        public Sprite imgSectionWeaponsIcon;
        public Sprite imgSectionSupportBG;
        public Sprite imgSectionSupportIcon;
        public Scrollbar scrollbar;
        /// <summary>
        /// Set one frame after Refresh to the first interactable button of the first blueprint
        /// found; null until then.
        /// </summary>
        public GameObject firstObjectStorage;

        private void OnEnable()
        {
            UIEquipment.OnBeganDrag += new Action<UIEquipment>(this.OnUIEquipmentBeganDrag);
            UIEquipment.OnEndDrag += new Action<UIEquipment>(this.OnUIEquipmentEndDrag);
        }

        private void OnDisable()
        {
            UIEquipment.OnBeganDrag -= new Action<UIEquipment>(this.OnUIEquipmentBeganDrag);
            UIEquipment.OnEndDrag -= new Action<UIEquipment>(this.OnUIEquipmentEndDrag);
        }

        /// <summary>
        /// Only the first ScrollRect found under this panel is switched off, and it is switched
        /// back on at drag end.
        /// </summary>
        private void OnUIEquipmentBeganDrag(UIEquipment uiEquipment) => this.GetComponentInChildren<ScrollRect>().enabled = false;

        private void OnUIEquipmentEndDrag(UIEquipment uiEquipment) => this.GetComponentInChildren<ScrollRect>().enabled = true;

        /// <summary>
        /// Compares reference equipment through Unity object equality, so two instances of the same
        /// blueprint count as one. It searches every techpriest in the team, including the one
        /// being customized.
        /// </summary>
        private bool IsAlreadyEquipped(IEquipment iEquipment)
        {
            foreach (TechpriestData techpriestData in SaveManager.Get().dataArk.team.techpriestsData) {
                foreach (IEquipment equipment in techpriestData.GetEquipments()) {
                    if ((UnityEngine.Object)equipment.GetRefEquipment() == (UnityEngine.Object)iEquipment.GetRefEquipment())
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// When techpriest is null, only the weapons and support categories are built.
        /// </summary>
        public void Refresh(TechpriestData techpriest)
        {
            this.firstObjectStorage = (GameObject)null;
            this.storageContainer.Clear();
            Color colorCategory = new Color(.745098054f, .7215686f, .6352941f);
            List<Blueprint> blueprintList1 = new List<Blueprint>();
            // Each blueprint becomes a throwaway EquipmentInstance, initialized against
            // EntityEmpty.blank, only so its available slots can be read.
            foreach (Blueprint unlockedBlueprint in SaveManager.Get().dataArk.tech.GetUnlockedBlueprints()) {
                IEquipment iEquipment = new EquipmentInstance(unlockedBlueprint.GetEquipment(), true);
                iEquipment.Initialize(EntityEmpty.blank);
                if (SaveManager.Get().dataArk.Settings.TechWeaponOne && this.IsAlreadyEquipped(iEquipment))
                    continue;
                EquipmentBehaviourModelCustomizeTechpriest customizeTechpriest = iEquipment.Get<EquipmentBehaviourModelCustomizeTechpriest>();
                if (customizeTechpriest.GetAvailableSlots().Contains(SLOT.HANDS) ||
                    customizeTechpriest.GetAvailableSlots().Contains(SLOT.WEAPON_LEFT) ||
                    customizeTechpriest.GetAvailableSlots().Contains(SLOT.WEAPON_RIGHT)) {
                    // The two passes test separate slot sets, so a blueprint that has both kinds
                    // appears in both categories.
                    blueprintList1.Add(unlockedBlueprint);
                }
            }
            // The weapons and support categories are pushed even when their lists are empty.
            UIArkMechCustomizationStorageCategory customizationStorageCategory1 = UnityEngine.Object.Instantiate<UIArkMechCustomizationStorageCategory>(this.categoryPrefab);
            customizationStorageCategory1.Initialize(ScriptLocalization.HUB.Tech_Weapon_Title, colorCategory, this.imgSectionWeaponsBG, this.imgSectionWeaponsIcon, blueprintList1, this.scrollbar);
            this.storageContainer.Push(customizationStorageCategory1.transform);
            List<Blueprint> blueprintList2 = new List<Blueprint>();

            // The second pass builds fresh instances again rather than reusing the first pass's
            // instances.
            foreach (Blueprint unlockedBlueprint in SaveManager.Get().dataArk.tech.GetUnlockedBlueprints()) {
                IEquipment iEquipment = new EquipmentInstance(unlockedBlueprint.GetEquipment(), true);
                iEquipment.Initialize(EntityEmpty.blank);
                if (SaveManager.Get().dataArk.Settings.TechWeaponOne && this.IsAlreadyEquipped(iEquipment))
                    continue;
                EquipmentBehaviourModelCustomizeTechpriest customizeTechpriest = iEquipment.Get<EquipmentBehaviourModelCustomizeTechpriest>();
                if (customizeTechpriest.GetAvailableSlots().Contains(SLOT.BACKPACK_1) ||
                    customizeTechpriest.GetAvailableSlots().Contains(SLOT.BACKPACK_2) ||
                    customizeTechpriest.GetAvailableSlots().Contains(SLOT.BACKPACK_3) ||
                    customizeTechpriest.GetAvailableSlots().Contains(SLOT.TENTACLE_LEFT) ||
                    customizeTechpriest.GetAvailableSlots().Contains(SLOT.TENTACLE_RIGHT)) {
                    blueprintList2.Add(unlockedBlueprint);
                }
            }
            UIArkMechCustomizationStorageCategory customizationStorageCategory2 = UnityEngine.Object.Instantiate<UIArkMechCustomizationStorageCategory>(this.categoryPrefab);
            customizationStorageCategory2.Initialize(ScriptLocalization.HUB.Tech_Support_Title, colorCategory, this.imgSectionSupportBG, this.imgSectionSupportIcon, blueprintList2, this.scrollbar);
            this.storageContainer.Push(customizationStorageCategory2.transform);

            // Branch categories skip the TechWeaponOne filter, and branches with no unlocked
            // equipment get no category.
            if ((UniqueObject)techpriest != (UniqueObject)null) {
                foreach (SkillTreeBranch availableBranch in techpriest.GetSkillTree().GetAvailableBranches()) {
                    List<Blueprint> unlockedEquipments = availableBranch.GetUnlockedEquipments();
                    if (unlockedEquipments.Count != 0) {
                        UIArkMechCustomizationStorageCategory customizationStorageCategory3 = UnityEngine.Object.Instantiate<UIArkMechCustomizationStorageCategory>(this.categoryPrefab);
                        // The heading colour is the main colour of the UILibrary colour pair for
                        // the branch's skill type.
                        customizationStorageCategory3.Initialize(I2LocalizationManager.TranslateAndFormat(availableBranch.branchName), AssetLibrary.Get<UILibrary>().GetColorPair(availableBranch.skillType).mainColor, availableBranch.branchCategoryBackground, availableBranch.branchCategoryImage, unlockedEquipments, this.scrollbar);
                        this.storageContainer.Push(customizationStorageCategory3.transform);
                    }
                }
            }
            // Started on UIArkMechanicus.instance, so it does not need this panel's own GameObject
            // to be active.
            UIArkMechanicus.instance.StartCoroutine(this.RefreshScrolls());
        }

        /// <summary>
        /// Waits one frame so the new entries exist, then takes the first interactable UiButton of
        /// the first UIBlueprint. One frame later it recalculates and rebuilds the layout of every
        /// ScrollRect, inactive ones included.
        /// </summary>
        private IEnumerator RefreshScrolls()
        {
            yield return (object)0;
            UIBlueprint ret = this.storageContainer.GetComponentInChildren<UIBlueprint>();
            if ((UnityEngine.Object)ret != (UnityEngine.Object)null) {
                foreach (UiButton componentsInChild in ret.GetComponentsInChildren<UiButton>()) {
                    if (componentsInChild.IsInteractable()) {
                        this.firstObjectStorage = componentsInChild.gameObject;
                        break;
                    }
                }
            }
            yield return (object)0;
            foreach (ScrollRect componentsInChild in this.GetComponentsInChildren<ScrollRect>(true)) {
                componentsInChild.CalculateLayoutInputVertical();
                LayoutRebuilder.ForceRebuildLayoutImmediate(componentsInChild.GetComponent<RectTransform>());
            }
        }
    }
}
