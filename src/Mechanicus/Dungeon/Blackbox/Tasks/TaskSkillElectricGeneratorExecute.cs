/*
 * Queues the electric generator skill's presentation on its user: a praying animation, a 1.3
 * second pause, a one-shot sound attached to the user's game object, a generic buff effect at its
 * center, and a half-second pause. It then yields the base execute and finally the skill end task.
 */
using System.Collections;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public class TaskSkillElectricGeneratorExecute : TaskINodeSkillableSkillExecute {

        public TaskSkillElectricGeneratorExecute() : base() { }

        public override IEnumerator Execute() {
            AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Praying, workInECS: true));
            AppendStep(new StepWait(1.3f));

            AppendStep(new StepFmodEventPlayOneShotAttached("event:/UI/UI_ARMES_et_UTILITIES/M_UI_USE_ElectricGen", item.Get().gameObject));
            
            AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().genericBuffAdded, item.GetCenterPosition()));
            AppendStep(new StepWait(0.5f));
            
            // All steps are appended before this yield, so they are already queued when the base
            // execute runs.
            yield return base.Execute();
            // The end task starts only after the base execute has finished, because each yield
            // waits for the nested task.
            yield return Execute(new TaskINodeSkillableSkillEnd(item, skill));
        }
    }
}
