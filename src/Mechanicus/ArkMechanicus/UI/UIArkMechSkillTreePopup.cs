/*
 * Confirmation popup for levelling a techpriest up through a skill-tree node, which is either a
 * skill or an equipment slot. Each Refresh overload stores its node and nulls the other kind, then
 * toggles between the skill view and the armor view. Both overloads show the XP needed for the
 * next level and what ResourceDataOwned would be after paying it. Buy applies the level-up through
 * the customization window's skill tree and offers the multi-skill tutorial. It then closes this
 * panel and the skill tree and triggers the window's LevelUp. Cancel closes the panel, offers the
 * same tutorial and calls OnCancel.
 */
using System;
using ZenveVik.AssetLibrary;
using I2.Loc;
using Mechanicus.ArkMechanicus.Config;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.Libraries;
using Mechanicus.Saves;
using TMPro;
using UnityEngine;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechSkillTreePopup : MonoBehaviour
    {
        private TechpriestData         techpriestData;
        private SkillTreeNodeSkill     nodeSkill;
        private SkillTreeNodeEquipment nodeEquipment;
        /// <summary>
        /// Only meaningful for equipment nodes; the skill overload leaves whatever value was set
        /// before.
        /// </summary>
        private SLOT                   slot;
        
        public TextMeshProUGUI labelLevelup;
        public GameObject      skillUnlocked;
        public UIArkMechSkillInfo skillInfo;
        
        public GameObject armorUnlocked;
        public UIBlueprint blueprint;
        
        public UIArkMechCostHandler costHandlerLevelup;
        public UIArkMechCostHandler costHandlerRemaining;
        public UIArkMechTechpriestCustomizationGauge customizationGauge;

        /// <summary>
        /// Runs last in OnClickBtnCancel, after the panel closes and the tutorial is offered; it
        /// may be null.
        /// </summary>
        public Action OnCancel;

        private void Start()
        {
        }

        public void Refresh(TechpriestData techpriestData, SkillTreeNodeSkill nodeSkill)
        {
            this.techpriestData = techpriestData;
            this.nodeSkill      = nodeSkill;
            this.nodeEquipment  = null;
            
            // The label names the level that will be reached, the current level plus one.
            labelLevelup.text = ScriptLocalization.Update1.HUB_Character_PopupLevel_Description.Format(techpriestData.GetName(), (techpriestData.level + 1));
            
            skillUnlocked.SetActive(true);
            armorUnlocked.SetActive(false);
            
            skillInfo.Populate(nodeSkill.GetSkillInstance(techpriestData));
            
            costHandlerLevelup.Initialize(AssetLibrary.Get<MechanicusLibrary>().techpriestXpConfig.GetXPForNextLevel(techpriestData.level), false);
            // Remaining is owned resource minus the next-level cost, for example 300 owned and 120
            // needed shows 180. It goes negative when less is owned than needed.
            costHandlerRemaining.Initialize(ArkMechanicusConfig.ResourceDataOwned - AssetLibrary.Get<MechanicusLibrary>().techpriestXpConfig.GetXPForNextLevel(techpriestData.level), false);

            customizationGauge.Populate(techpriestData);
        }
        
        public void Refresh(TechpriestData techpriestData, SkillTreeNodeEquipment nodeEquipment, SLOT slot)
        {
            this.techpriestData = techpriestData;
            this.nodeSkill      = null;
            this.nodeEquipment  = nodeEquipment;
            this.slot           = slot;

            labelLevelup.text = ScriptLocalization.Update1.HUB_Character_PopupLevel_Description.Format(techpriestData.GetName(), (techpriestData.level + 1));
            
            skillUnlocked.SetActive(false);
            armorUnlocked.SetActive(true);

            // Only the first equipment entry for the slot is previewed. forceUnlock is set before
            // Refresh so the preview draws as unlocked.
            blueprint.Initialize(nodeEquipment.equipments[slot][0]);
            blueprint.forceUnlock = true;
            blueprint.Refresh();
            
            costHandlerLevelup.Initialize(AssetLibrary.Get<MechanicusLibrary>().techpriestXpConfig.GetXPForNextLevel(techpriestData.level), false);
            costHandlerRemaining.Initialize(ArkMechanicusConfig.ResourceDataOwned - AssetLibrary.Get<MechanicusLibrary>().techpriestXpConfig.GetXPForNextLevel(techpriestData.level), false);
            customizationGauge.Populate(techpriestData);
        }

        public void OnClickBtnBuy()
        {
            gameObject.SafePlayOneShot("event:/UI/M_UI_Bouton_SkillTree_Validation_SKILL");
            var window = UIArkMechanicus.GetWindow<UIArkMechWindowCustomization>();

            // Each Refresh nulls the node field it does not use, so at most one of these two
            // branches runs.
            if (nodeSkill != null)
            {
                window.skillTree.LevelUpSkill(nodeSkill);
            }

            if (nodeEquipment != null)
            {
                window.skillTree.LevelUpEquipment(nodeEquipment, slot);
            }

            UITutoStoryManager.Instance.TryOpen(UITutoStoryManager.POSITION.MIDDLE, AssetLibrary.Get<StoryLibrary>().tutoHubSkillsMulti.messages, SaveManager.Get().dataArk.story.tutoHubSkillsMulti, null);

            // The order is: close this popup's panel, then the skill tree, then call the window's
            // LevelUp.
            GetComponentInParent<UIPanel>().Close();
            window.CloseSkillTree();
            window.LevelUp();
        }

        public void OnClickBtnCancel()
        {
            GetComponentInParent<UIPanel>().Close();
            UITutoStoryManager.Instance.TryOpen(UITutoStoryManager.POSITION.MIDDLE, AssetLibrary.Get<StoryLibrary>().tutoHubSkillsMulti.messages, SaveManager.Get().dataArk.story.tutoHubSkillsMulti, null);
            OnCancel?.Invoke();
        }
    }
}
