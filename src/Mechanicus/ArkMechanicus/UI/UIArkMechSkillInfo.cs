/*
 * Fills a skill summary from one skill. The icon comes from its icons behaviour, and the
 * upper-cased translated name and description lines come from its description behaviour. The skill
 * is then handed to the tooltip container, when one is set. Every widget reference is optional and
 * is skipped when unset.
 */
using ZenveVik.I2Localization;
using ZenveVik.Utils.I2Localization;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// Skill summary of the level-up popup: icon, name and description lines, and the full skill
    /// tooltip when a container for it is set.
    /// </summary>
    public class UIArkMechSkillInfo : MonoBehaviour
    {
        [SerializeField]
        private Image imgIcon;
        [SerializeField]
        private TextMeshProUGUI txtName;
        [SerializeField]
        private TextMeshProUGUI txtDescription;
        [SerializeField]
        private UISkillInfoContainer skillInfoContainer;

        public void Populate(ISkill skill)
        {
            gameObject.SetActive(true);
            // A null skill still activates the widget but leaves the icon and texts as the
            // previous call left them.
            if (skill == null)
            {
                return;
            }

            if (imgIcon != null)
            {
                SkillBehaviourIcons icons = skill.Get<SkillBehaviourIcons>();
                // A skill without an icons behaviour keeps the sprite of the previous skill.
                if (icons != null)
                {
                    imgIcon.sprite = icons.GetIcon();
                }
            }

            SkillBehaviourDescription description = skill.Get<SkillBehaviourDescription>();
            if (txtName != null)
            {
                txtName.text = description != null ? I2LocalizationManager.TranslateAndFormat(description.skillName).ToUpper() : string.Empty;
            }

            if (txtDescription != null)
            {
                string text = string.Empty;
                if (description != null)
                {
                    // Each translated label is followed by a line break, and the trailing ones are
                    // trimmed, so labels "A" and "B" give "A\nB". With no description, the text is
                    // empty.
                    foreach (ILocalizable label in description.GetDescription())
                    {
                        text += label.Translate() + "\n";
                    }
                }
                txtDescription.text = text.TrimEnd('\n');
            }

            if (skillInfoContainer != null)
            {
                skillInfoContainer.ShowFull(skill);
            }
        }
    }
}
