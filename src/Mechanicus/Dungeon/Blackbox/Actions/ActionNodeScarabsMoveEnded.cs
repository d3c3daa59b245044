/*
 * Ends a scarab move by adding the Walk_End animation trigger after the base move-ended steps; it
 * adds no sound.
 */
using UnityEngine;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Blackbox.GameEffects;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    public class ActionNodeScarabsMoveEnded : ActionINodeSkillableMoveEnded
    {
        public ActionNodeScarabsMoveEnded(NodeScarabs nodeSkillable) : base(nodeSkillable)
        {
        }

        public override void ManageSteps()
        {
            // Calling the base first keeps its steps ahead of the walk-end trigger in the
            // timeline.
            base.ManageSteps();
            AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Walk_End));
        }
    }
}
