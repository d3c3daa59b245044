using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// End of a move: the node blocks again where it now stands.
    /// </summary>
    public class ActionINodeSkillableMoveEnded : ActionItem<INodeSkillable>
    {
        public ActionINodeSkillableMoveEnded(INodeSkillable nodeSkillable) : base(nodeSkillable)
        {
        }

        /// <summary>
        /// Ending a move changes no game state: the position was changed by the move itself.
        /// </summary>
        public override void ManageGameEffects()
        {
        }

        public override void ManageSteps()
        {
            AppendStep(new StepINodeObstacleEnable(item));
        }
    }
}
