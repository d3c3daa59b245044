using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// End of a unit's attack: the animation events its attack raised and nobody consumed (a
    /// missed target does not wait for them) are cleared, so a later step waiting for an event of
    /// the unit is not ended by one from this attack.
    /// </summary>
    public class ActionINodeAttackEnded : ActionItem<INodeSkillable>
    {
        public ActionINodeAttackEnded(INodeSkillable nodeSkillable) : base(nodeSkillable)
        {
        }

        /// <summary>
        /// The damage and the use of the skill were applied by the tasks of the attack.
        /// </summary>
        public override void ManageGameEffects()
        {
        }

        public override void ManageSteps()
        {
            if (item == null || item.Get() == null)
            {
                return;
            }

            AppendStep(new StepNodeCleanTriggerEvents(item.Get()));
        }
    }
}
