/*
 * Plays the healing claw skill on one target. The user and the target turn to face each other
 * instantly, and the user plays its repair animation. The target plays a repaired reaction unless
 * it is the user itself, then heal and spark effects play on it. The repair itself is done by a
 * repair task built from a heal hit on the same target, and a four-second wait is queued
 * afterwards.
 */
using System.Collections;
using ZenveVik.AssetLibrary;
using DG.Tweening;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public class TaskSkillHealingClawExecute : TaskINodeSkillableSkillExecute {

        /// <summary>
        /// Single target chosen during preparation; the look-at steps, effects and repair all read
        /// it.
        /// </summary>
        private TargetDestroyableInfo target;

        public TaskSkillHealingClawExecute() : base() { }

        public TaskSkillHealingClawExecute(INodeSkillable nodeSkillable, ISkill skill, TargetDestroyableInfo target) : base(nodeSkillable, skill) {
            this.target = target;
        }

        public override IEnumerator Execute() {
            yield return base.Execute();
            AppendStep(new StepINodeLookAt(item, target.GetTarget().GetCenterPosition(), 360f, Ease.Linear).SetInstant());
            AppendStep(new StepINodeLookAt(target.GetTarget(), item.GetCenterPosition(), 360f, Ease.Linear).SetIsTarget().SetInstant());
            AppendStep(new StepWait(0.5f));

            // The heal hit wraps the same target info that the repair task receives below.
            HitInfoHeal hitInfo = new HitInfoHeal(target);

            AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Repair, workInECS: true));
            AppendStep(new StepWait(1.5f));

            // Self-heal case: when the user and the target share the same object, the reaction
            // trigger is skipped and only the repair animation plays on that node.
            if (item.Get() != target.GetTarget().Get()) {
                AppendStep(new StepINodeAnimateStateFactory(target.GetTarget(), NodeConfig.TRIGGER.Repaired, workInECS: true));
            }
            
            AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().heal, target.GetTarget().GetCenterPosition()));
            
            Vector3 sparksPosition = target.GetTarget().GetCenterPosition();
            // Sparks sit 1.1 units above the heal effect; a target centered at y 0.8 gets sparks
            // at y 1.9.
            sparksPosition.y += 1.1f;
            AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().repairSparks, sparksPosition));
            
            // The repair task is yielded, so the wait below is appended only after it completes.
            yield return Execute(new TaskINodeDestroyableRepair(target.GetTarget(), hitInfo));

            AppendStep(new StepWait(4f));
        }
    }
}
