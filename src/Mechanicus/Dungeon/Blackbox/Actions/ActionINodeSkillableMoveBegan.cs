using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Start of a move. The moving node stops blocking the other nodes' colliders until the move
    /// has ended; node kinds add their sound and walk animation after these steps.
    /// </summary>
    public class ActionINodeSkillableMoveBegan : ActionItem<INodeSkillable>
    {
        public ActionINodeSkillableMoveBegan(INodeSkillable nodeSkillable) : base(nodeSkillable)
        {
        }

        /// <summary>
        /// Beginning a move changes no game state: the position changes with the move itself.
        /// </summary>
        public override void ManageGameEffects()
        {
        }

        public override void ManageSteps()
        {
            AppendStep(new StepINodeObstacleDisable(item));
        }
    }
}
