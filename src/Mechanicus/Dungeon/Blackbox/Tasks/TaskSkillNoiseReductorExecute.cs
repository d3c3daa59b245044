/*
 * Plays the noise reductor skill over an area around a destination node. The user prays, a sound
 * plays on it, and an area effect is placed at the destination, scaled to the skill's maximum area
 * range. Each listed target then gets a debuff effect and an instant reveal-life action called
 * with false. A closing wait follows before the base execute.
 */
using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using ZenveVik.PathFinding;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public class TaskSkillNoiseReductorExecute : TaskINodeSkillableSkillExecute {

        /// <summary>
        /// Targets affected by the area; each one gets its own effect and action.
        /// </summary>
        private List<TargetDestroyableInfo> targets;
        /// <summary>
        /// Node where the area effect is centred.
        /// </summary>
        readonly GridNode destination;

        public TaskSkillNoiseReductorExecute() : base() { }

        public TaskSkillNoiseReductorExecute(INodeSkillable nodeSkillable, ISkill skill, List<TargetDestroyableInfo> targets, GridNode destination) : base(nodeSkillable, skill) {
            this.targets = targets;
            this.destination = destination;
        }

        public override IEnumerator Execute() {

            AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Praying, workInECS: true));
            AppendStep(new StepWait(1.3f));

            AppendStep(new StepFmodEventPlayOneShotAttached("event:/UI/UI_ARMES_et_UTILITIES/M_UI_USE_NoiseReductor", item.Get().gameObject));

            // Horizontal scale is the maximum area range divided by four; a maximum of 8 gives 2
            // on x and z.
            Vector3 scale = Vector3.one * skill.Get<SkillBehaviourTarget>().GetDefaultInfo().GetAreaRange().GetRange().Max / 4;
            // Height is kept at 1, so only the footprint follows the range.
            scale.y = 1;
            AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().necronArea, destination.Position).SetScale(scale));

            // With an empty list no per-target steps are added, but the area effect and wait still
            // play.
            foreach (TargetDestroyableInfo target in targets) {
                AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().genericDebuffAdded, target.GetTarget().GetCenterPosition()));
                AddAction(new ActionINodeDestroyableRevealLife(target.GetTarget(), false).SetInstant());
            }
            
            AppendStep(new StepWait(1.5f));

            yield return base.Execute();
        }
    }
}
