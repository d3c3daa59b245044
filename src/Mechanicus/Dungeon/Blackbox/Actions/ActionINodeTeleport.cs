using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// A node goes to the destination at once, with no travel: its game position changes (on the
    /// battle grid it takes the grid node there) and its model is put there.
    /// </summary>
    public class ActionINodeTeleport : ActionItem<INode>
    {
        private readonly Vector3 destination;

        public ActionINodeTeleport(INode node, Vector3 destination) : base(node)
        {
            this.destination = destination;
        }

        public override void ManageGameEffects()
        {
            Apply(new GameEffectINodeChangePosition(item, destination));
        }

        public override void ManageSteps()
        {
            if (item == null || item.Get() == null)
            {
                return;
            }

            AppendStep(new StepINodeTeleport(item, destination));
        }

        public override string ToString()
        {
            return base.ToString() + " destination: " + destination;
        }
    }
}
