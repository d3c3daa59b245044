/*
 * Moves a servoskull straight to one destination. ManageGameEffects sets the node's logical
 * position to the destination at once. ManageSteps queues a single move step along a one-point
 * path at the given speed, so the visual travels with no intermediate waypoints.
 */
using UnityEngine;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Data.Libraries;
using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox.GameEffects;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    public class ActionNodeServoskullMove : ActionINodeSkillableMove
    {
        public ActionNodeServoskullMove(INodeSkillable nodeSkillable, Vector3 destination, float speed) : base(nodeSkillable, destination, speed) { }

        public override void ManageGameEffects()
        {
            Apply(new GameEffectINodeChangePosition(item, destination));
        }

        public override void ManageSteps()
        {
            AppendStep(new StepINodeMove(item, new List<Vector3>() { destination }, speed));
        }
    }
}
