using System.Collections.Generic;
using ZenveVik.I2Localization;
using ZenveVik.Utils.I2Localization;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Skills;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// Tooltip describing one piece of gear: icon, optional title, the skills it grants, its plug
    /// cost and an optional price. It is placed on the canvas above the transform given to Init
    /// and keeps following it while shown.
    /// </summary>
    public class UIEquipmentInfos : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI txtTitle;
        [SerializeField]
        private Image imgIcon;
        [SerializeField]
        private TextMeshProUGUI txtSkills;
        [SerializeField]
        private GameObject plugCostContainer;
        [SerializeField]
        private TextMeshProUGUI txtPlugCost;
        [SerializeField]
        private GameObject costContainer;
        [SerializeField]
        private TextMeshProUGUI txtCost;
        [SerializeField]
        private Vector3 offset = new Vector3(0f, 150f, 0f);

        private Transform anchor;

        /// <summary>
        /// Moves the tooltip onto the anchor's canvas, so it is drawn above the lists, and hides it
        /// until Show.
        /// </summary>
        public void Init(Transform anchor)
        {
            this.anchor = anchor;
            Canvas canvas = anchor != null ? anchor.GetComponentInParent<Canvas>() : null;
            Transform parent = canvas != null ? canvas.transform : anchor;
            transform.SetParent(parent, false);
            transform.localScale = Vector3.one;
            FollowAnchor();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows gear that is only an asset, such as a blueprint's: an instance bound to the blank
        /// entity is built for it, so no team member is touched.
        /// </summary>
        public void Show(Equipment equipment, string title = null, int cost = 0, bool hideTrad = false)
        {
            if (equipment == null)
            {
                Hide();
                return;
            }

            IEquipment instance = new EquipmentInstance(equipment, true);
            instance.Initialize(EntityEmpty.blank);
            Show(instance, title, cost, hideTrad);
        }

        /// <summary>
        /// With hideTrad, only the skill names are listed, without their translated descriptions.
        /// A cost of zero or less hides the price.
        /// </summary>
        public void Show(IEquipment equipment, string title = null, int cost = 0, bool hideTrad = false)
        {
            if (equipment == null)
            {
                Hide();
                return;
            }

            gameObject.SetActive(true);
            transform.SetAsLastSibling();
            FollowAnchor();

            if (txtTitle != null)
            {
                txtTitle.gameObject.SetActive(!string.IsNullOrEmpty(title));
                txtTitle.text = title ?? string.Empty;
            }

            if (imgIcon != null)
            {
                EquipmentBehaviourIcon behaviourIcon = equipment.Get<EquipmentBehaviourIcon>();
                imgIcon.gameObject.SetActive(behaviourIcon != null);
                if (behaviourIcon != null)
                {
                    imgIcon.sprite = behaviourIcon.icon;
                }
            }

            if (txtSkills != null)
            {
                txtSkills.text = GetSkillsText(equipment, hideTrad);
            }

            EquipmentBehaviourModelCustomizeTechpriest customize = equipment.Get<EquipmentBehaviourModelCustomizeTechpriest>();
            int plugCost = customize != null ? customize.GetPlugCost() : 0;
            if (plugCostContainer != null)
            {
                plugCostContainer.SetActive(plugCost > 0);
            }
            if (txtPlugCost != null)
            {
                txtPlugCost.text = plugCost.ToString();
            }

            if (costContainer != null)
            {
                costContainer.SetActive(cost > 0);
            }
            if (txtCost != null)
            {
                txtCost.text = cost.ToString();
            }
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void LateUpdate()
        {
            FollowAnchor();
        }

        private void FollowAnchor()
        {
            if (anchor == null || anchor == transform.parent)
            {
                return;
            }

            transform.position = anchor.position + offset;
        }

        private static string GetSkillsText(IEquipment equipment, bool hideTrad)
        {
            List<string> lines = new List<string>();

            ISkill mainSkill = null;
            EquipmentBehaviourSkillable skillable = equipment.Get<EquipmentBehaviourSkillable>();
            if (skillable != null)
            {
                mainSkill = skillable.GetMainSkill();
                if (mainSkill != null)
                {
                    AddSkillLines(lines, mainSkill.Get<SkillBehaviourDescription>(), hideTrad);
                }
            }

            // The skills the equipment gives include its main skill, already listed first.
            IEnumerable<ISkill> additionalSkills = equipment.GetAdditionalSkills();
            if (additionalSkills != null)
            {
                foreach (ISkill skill in additionalSkills)
                {
                    if (skill != null && skill != mainSkill)
                    {
                        AddSkillLines(lines, skill.Get<SkillBehaviourDescription>(), hideTrad);
                    }
                }
            }

            return string.Join("\n", lines);
        }

        private static void AddSkillLines(List<string> lines, SkillBehaviourDescription description, bool hideTrad)
        {
            if (description == null)
            {
                return;
            }

            lines.Add(I2LocalizationManager.TranslateAndFormat(description.skillName).ToUpper());
            if (hideTrad)
            {
                return;
            }

            foreach (ILocalizable label in description.GetDescription())
            {
                lines.Add(label.Translate());
            }
        }
    }
}
