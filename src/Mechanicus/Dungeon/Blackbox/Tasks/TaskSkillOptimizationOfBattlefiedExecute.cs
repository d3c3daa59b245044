/*
 * Applies the battlefield optimization skill to one target. The user and target turn toward each
 * other, and the user plays a command animation, with an extra action animation for the xenarite
 * boss. A sound and a buff effect then play, and every buff of the skill is added to the target.
 * While adding buffs, it reads damage and critical amounts from the battlefield optimization buffs
 * and shows them in a text popup over the target. A 2.5 second wait and the base execute close the
 * sequence.
 */
using System.Collections;
using System.Linq;
using ZenveVik.AssetLibrary;
using DG.Tweening;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using Sirenix.Utilities;
using UnityEngine;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public class TaskSkillOptimizationOfBattlefiedExecute : TaskINodeSkillableSkillExecute {

        /// <summary>
        /// Single target chosen during preparation.
        /// </summary>
        private TargetDestroyableInfo target;

        public TaskSkillOptimizationOfBattlefiedExecute() : base() { }

        public TaskSkillOptimizationOfBattlefiedExecute(INodeSkillable nodeSkillable, ISkill skill, TargetDestroyableInfo target) : base(nodeSkillable, skill) {
            this.target = target;
        }

        public override IEnumerator Execute() {
            AppendStep(new StepINodeLookAt(item, target.GetTarget().GetCenterPosition(), 360f, Ease.Linear));
            AppendStep(new StepINodeLookAt(target.GetTarget(), item.GetCenterPosition(), 360f, Ease.Linear).SetIsTarget());

            AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Command, workInECS: true));

            if (item.IsXenariteBoss()) AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Action, workInECS: true));
            AppendStep(new StepWait(1.2f));

            AppendStep(new StepFmodEventPlayOneShotAttached("event:/UI/UI_ARMES_et_UTILITIES/M_UI_USE_BrainCanister", item.Get().gameObject));

            AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().genericBuffAdded, target.GetTarget().GetCenterPosition()));

            // The buffs are yielded in full before the closing wait is appended.
            yield return ApplyBuffs(target.GetTarget());

            AppendStep(new StepWait(2.5f));

            yield return base.Execute();
        }

        private IEnumerator ApplyBuffs(INodeDestroyable target) {
            // A target that cannot take buffs ends the sequence here, with no buffs and no popup.
            if (!(target is INodeBuffable nodeBuffable)) yield break;

            // Both counts stay 0 when no battlefield optimization buff is found, and the popup
            // shows those zeros.
            int nbDamage = 0;
            int nbCritical = 0;
            if (skill.Get<SkillBehaviourTargetBuffable>() is SkillBehaviourTargetBuffable skillBehaviourTargetBuffable) {
                foreach (Buff buff in skillBehaviourTargetBuffable.GetBuffs()) {
                    if (buff is BuffBattlefieldOptimization buffOpti) {
                        // The amounts are assigned, not summed, so a later optimization buff
                        // replaces an earlier one; buffs with damage 5 then 10 show 10.
                        GetBuffDamage(buffOpti, ref nbDamage);
                        GetBuffCritical(buffOpti, ref nbCritical);
                    }

                    // Every buff of the skill is added, not only the optimization ones.
                    yield return Execute(new TaskINodeBuffableAdd(nodeBuffable, buff));
                }
            }

            // The popup lasts 1.5 seconds and shows the damage gain on the first line and the
            // critical gain on the second, both in the up colour.
            AppendStep(new StepHUDINodeTextInfoShow(nodeBuffable, 1.5f).SetLine1(I2LocalizationManager.Format(I2.Loc.ScriptLocalization.Effects.HUD_Gain_Damage, new object[] { nbDamage }), ColorConstant.upData)
                                                                 .SetLine2(I2LocalizationManager.Format(I2.Loc.ScriptLocalization.Effects.HUD_Gain_Critical, new object[] { nbCritical }), ColorConstant.upData));
        }
        /// <summary>
        /// Takes the first damage modifier of the buff and truncates its value to an integer, so
        /// 12.7 becomes 12. With no such modifier, the count keeps its previous value.
        /// </summary>
        private void GetBuffDamage(BuffBattlefieldOptimization buff, ref int nbDamage) {
            var attributesDamages = buff.GetModifiers().FilterCast<AttributeDamage>();
            if (attributesDamages == null) return;
            var attributeDamage = attributesDamages.FirstOrDefault();
            if (attributeDamage == null) return;
            nbDamage = (int)attributeDamage.GetValue();
        }
        /// <summary>
        /// Same rule for the first critical modifier, for example 3.9 becomes 3. With none found,
        /// the count is left unchanged.
        /// </summary>
        private void GetBuffCritical(BuffBattlefieldOptimization buff, ref int nbCritical) {
            var attributesCritical = buff.GetModifiers().FilterCast<AttributeCritical>();
            if (attributesCritical == null) return;
            var attributeCritical = attributesCritical.FirstOrDefault();
            if (attributeCritical == null) return;
            nbCritical = (int)attributeCritical.GetValue();
        }
    }
}
