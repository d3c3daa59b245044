/*
 * Moves a servoskull to a destination. The logical position always changes, while the visual
 * teleport step is queued only when teleport is true.
 */
using UnityEngine;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    public class ActionNodeServoskullTeleport : ActionItem<NodeServoskull>
    {
        readonly Vector3 destination;
        /// <summary>
        /// When false, only the game state moves; this action adds no step that updates the visual
        /// position.
        /// </summary>
        readonly bool teleport;

        public ActionNodeServoskullTeleport(NodeServoskull node, Vector3 destination, bool teleport) : base(node) {
            this.destination = destination;
            this.teleport = teleport;
        }

        public override void ManageGameEffects()
        {
            Apply(new GameEffectINodeChangePosition(item, destination));
        }

        public override void ManageSteps()
        {
            if (teleport)
            {
                // The visual target is the destination.
                AppendStep(new StepINodeTeleport(item, destination));
            } 
        }
    }
}
