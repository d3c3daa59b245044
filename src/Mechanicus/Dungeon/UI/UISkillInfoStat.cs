/*
 * Fills one stat line of a skill tooltip: the translated name and description, an optional colour
 * override for both texts, and icon toggles for buff state and damage type. A null stat only
 * records the skill and leaves everything as set in the prefab, which the use widget depends on.
 * Each pair of icons is handled only when both of its images are assigned, so a prefab can leave
 * them out.
 */
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using ZenveVik.I2Localization;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Mechanicus.Dungeon.UI
{
    public class UISkillInfoStat : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI txtName;
        [SerializeField]
        private TextMeshProUGUI txtDescription;

        [SerializeField]
        private Image buff;
        [SerializeField]
        private Image debuff;

        [SerializeField]
        private Image damagePhysical;
        [SerializeField]
        private Image damageEnergetic;

        protected ISkill skill;
        private SkillStat stat;

        public void Initialize(ISkill skill, SkillStat stat)
        {
            this.skill = skill;
            this.stat = stat;

            if (stat == null)
            {
                return;
            }

            this.txtName.text = stat.GetName().Translate();
            this.txtDescription.text = stat.GetDescription().Translate();

            Color? customColor = stat.GetColor();

            // Without a custom colour the texts keep their current colour, which may be one set by
            // an earlier Initialize on the same instance.
            if (customColor.HasValue)
            {
                this.txtName.color = customColor.Value;
                this.txtDescription.color = customColor.Value;
            }

            if (this.buff != null && this.debuff != null)
            {
                // NEUTRAL hides both images and BUFF or DEBUFF shows only its own image; any other
                // state leaves both images as they were.
                switch (stat.GetState())
                {
                    case SkillStat.STATE.NEUTRAL:
                        this.buff.enabled = false;
                        this.debuff.enabled = false;
                        break;
                    case SkillStat.STATE.BUFF:
                        this.buff.enabled = true;
                        this.debuff.enabled = false;
                        break;
                    case SkillStat.STATE.DEBUFF:
                        this.buff.enabled = false;
                        this.debuff.enabled = true;
                        break;
                }
            }

            if (this.damageEnergetic != null && this.damagePhysical != null)
            {
                // Energetic and physical health damage each show their own icon; any other damage
                // type hides both.
                switch (stat.GetDamageType())
                {
                    case DamageConstant.DAMAGE_TYPE.HEALTH_ENERGETIC:
                        this.damagePhysical.enabled = false;
                        this.damageEnergetic.enabled = true;
                        break;
                    case DamageConstant.DAMAGE_TYPE.HEALTH_PHYSICAL:
                        this.damagePhysical.enabled = true;
                        this.damageEnergetic.enabled = false;
                        break;
                    default:
                        this.damagePhysical.enabled = false;
                        this.damageEnergetic.enabled = false;
                        break;
                }
            }


        }
    }
}
