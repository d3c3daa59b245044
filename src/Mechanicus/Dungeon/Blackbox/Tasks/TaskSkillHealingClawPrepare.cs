/*
 * Turns the single-target attack preparation into an ally repair. Using it runs the healing claw
 * execute task on the chosen target and then the base use. The grid radius colour and aim line
 * material switch to their ally versions. It disables main-target selection and replaces the
 * default info text with a repair line built from the target damage value.
 */
using System.Collections;
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public class TaskSkillHealingClawPrepare : TaskSkillAttackSingleTargetPrepare {

        public TaskSkillHealingClawPrepare() : base() { }

        public TaskSkillHealingClawPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill) { }

        /// <summary>
        /// The execute task finishes before the base use runs.
        /// </summary>
        protected override IEnumerator Use() {
            yield return Execute(new TaskSkillHealingClawExecute(item, skill, targetDestroyableInfo));

            yield return base.Use();
        }

        protected override Color GetGridNodeRadiusColor() {
            return ColorConstant.gridNodeAllyColor;
        }
        protected override Material GetAimMaterial() {
            return AssetLibrary.Get<HUDLibrary>().matLineAimTargetAlly;
        }

        protected override bool SelectMainTargets() {
            return false;
        }
        /// <summary>
        /// Returning true routes the info display through the override below.
        /// </summary>
        protected override bool OverrideTextInfoDisplay() {
            return true;
        }
        protected override void TextInfoDisplay(INodeDestroyable nodeDestroyable) {
            AppendStep(new StepHUDINodeTextInfoShow(nodeDestroyable, -1f)
                .SetLineDamage(string.Format(I2.Loc.ScriptLocalization.HUD.RepairValue, targetDamageValue.GetValue().GetText()), DamageConstant.DAMAGE_TYPE.HEALTH));
        }
    }
}
