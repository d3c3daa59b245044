/*
 * Rebuilds the skill bar each time Populate is called with a techpriest. The bar is emptied first.
 * Then each equipped skill that is neither passive nor hidden gets a button made from the library
 * prefab, which is set up with the skill and its equipment. The buttons list keeps these in
 * creation order, and SelectAvailableSkill walks it. ShowSkillInfo and HideSkillInfo drive the
 * info panel and do nothing when no panel is assigned.
 */
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Ui;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.ArkMechanicus.Libraries;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.UI;
using UnityEngine;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// Skill bar of the customization window: one button for each active skill the techpriest's
    /// gear gives, the passive skills in their own list, and the tooltip the buttons open on hover.
    /// </summary>
    public class UISkillsMeta : MonoBehaviour
    {
        [SerializeField]
        private UIPrefabContainer skillContainer;
        [SerializeField]
        private UISkillsPassiveContainer passiveContainer;
        [SerializeField]
        private UISkillInfoContainer skillInfoContainer;

        private readonly List<IBtnEquipment> buttons = new List<IBtnEquipment>();

        public void Populate(TechpriestData techpriestData)
        {
            // Clearing comes before the null check, so null data leaves an empty bar with the info
            // panel closed.
            buttons.Clear();
            skillContainer.Clear();
            HideSkillInfo();

            if (techpriestData == null)
            {
                return;
            }

            GameObject prefab = AssetLibrary.Get<UILibrary>().prBtnSkill;
            foreach (ISkill skill in techpriestData.GetEquipedSkills())
            {
                SkillBehaviourType type = skill.GetBehaviourType();
                // A skill with no behaviour type still gets a button.
                if (type != null && (type.Is(SkillBehaviourType.TYPE.PASSIVE) || type.Is(SkillBehaviourType.TYPE.NOT_DISPLAYED)))
                {
                    continue;
                }

                GameObject instance = Instantiate(prefab);
                IBtnEquipment button = instance.GetComponentInChildren<IBtnEquipment>();
                // If the prefab has no IBtnEquipment, its instance is destroyed, so the list holds
                // only buttons that were set up.
                if (button == null)
                {
                    Destroy(instance);
                    continue;
                }

                button.Initialize(skill.GetEquipment(), skill);
                skillContainer.Push(instance.transform);
                buttons.Add(button);
            }

            // This is reached only with non-null data.
            if (passiveContainer != null)
            {
                passiveContainer.gameObject.SetActive(true);
                passiveContainer.Populate(techpriestData);
            }
        }

        /// <summary>
        /// Shows the full description of a skill in the info panel.
        /// </summary>
        public void ShowSkillInfo(ISkill skill)
        {
            if (skillInfoContainer != null && skill != null)
            {
                skillInfoContainer.ShowFull(skill);
            }
        }

        public void HideSkillInfo()
        {
            if (skillInfoContainer != null)
            {
                skillInfoContainer.Hide();
            }
        }

        /// <summary>
        /// Gives gamepad focus to the first button that holds a skill.
        /// </summary>
        public void SelectAvailableSkill()
        {
            foreach (IBtnEquipment button in buttons)
            {
                if (!button.HasSkill())
                {
                    continue;
                }

                GameObject target = button.GetGameObject();
                UiButton uiButton = target.GetComponentInChildren<UiButton>();
                // Focus goes to the UiButton under the first button holding a skill, or to the
                // button's own object if it has none; with no such button, focus is left
                // unchanged.
                ControllerManager.SetSelectedObject(uiButton != null ? uiButton.gameObject : target);
                return;
            }
        }
    }
}
