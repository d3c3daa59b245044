/*
 * Starts a scarab move: after the base move-began steps, it plays the movement sound on the scarab
 * and triggers the Walk animation.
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
    public class ActionNodeScarabsMoveBegan : ActionINodeSkillableMoveBegan
    {
        public ActionNodeScarabsMoveBegan(NodeScarabs nodeSkillable) : base(nodeSkillable)
        {
        }

        public override void ManageSteps()
        {
            // The base steps are queued first, so the sound and walk trigger follow them on the
            // same timeline.
            base.ManageSteps();
            AppendStep(new StepFmodEventPlayOneShotAttached("event:/SFX/Character/Scarab/M_SFX_Deplacement_Scarabs", item.Get().gameObject, 0));
            AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Walk));
        }
    }
}
