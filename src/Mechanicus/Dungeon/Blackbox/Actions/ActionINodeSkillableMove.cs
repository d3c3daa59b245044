using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// One straight move of a skillable node: the game position changes at once, then the model
    /// turns to the destination and travels there at speed.
    /// </summary>
    public class ActionINodeSkillableMove : ActionItem<INodeSkillable>
    {
        protected readonly Vector3 destination;
        protected readonly float speed;

        public ActionINodeSkillableMove(INodeSkillable nodeSkillable, Vector3 destination, float speed) : base(nodeSkillable)
        {
            this.destination = destination;
            this.speed = speed;
        }

        public override void ManageGameEffects()
        {
            Apply(new GameEffectINodeChangePosition(item, destination));
        }

        public override void ManageSteps()
        {
            AppendStep(new StepINodeLookAt(item, destination));
            AppendStep(new StepINodeMove(item, new List<Vector3>() { destination }, speed));
        }
    }
}
