/*
 * Prepares the battlefield optimization skill as a single-target preparation aimed at allies.
 * Using it runs the battlefield optimization execute task on the chosen target, then the base use.
 * The grid radius and aim line take the ally colour and material.
 */
using System.Collections;
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public class TaskSkillOptimizationOfBattlefiedPrepare : TaskSkillAttackSingleTargetPrepare {

        public TaskSkillOptimizationOfBattlefiedPrepare() : base() { }

        public TaskSkillOptimizationOfBattlefiedPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill) { }

        /// <summary>
        /// The execute task finishes before the base use, following the same order as the healing
        /// claw preparation.
        /// </summary>
        protected override IEnumerator Use() {
            yield return Execute(new TaskSkillOptimizationOfBattlefiedExecute(item, skill, targetDestroyableInfo));

            yield return base.Use();
        }

        protected override Color GetGridNodeRadiusColor() {
            return ColorConstant.gridNodeAllyColor;
        }
        protected override Material GetAimMaterial() {
            return AssetLibrary.Get<HUDLibrary>().matLineAimTargetAlly;
        }
    }
}
