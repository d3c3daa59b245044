using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// End of a unit's turn: its per-turn counts start again (skills and equipment used this
    /// turn, distance moved, the action of the turn) and its skill cooldowns run down by one
    /// turn. What comes next in the turn order is up to the task.
    /// </summary>
    public class ActionINodeControllableTurnEnd : ActionItem<INodeControllable>
    {
        public ActionINodeControllableTurnEnd(INodeControllable nodeControllable) : base(nodeControllable)
        {
        }

        public override void ManageGameEffects()
        {
            Apply(new GameEffectINodeControllableTurnEnd(item));
            ActionINodeControllableActionDo.Reset(item);
        }

        public override void ManageSteps()
        {
        }
    }
}
