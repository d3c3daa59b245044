using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Gives a unit its turns in the battle's turn order. Without an initiative the turn manager
    /// places the unit by its own; a given initiative is used for every turn entity it adds.
    /// Units that do not take turns (not controllable) are ignored.
    /// </summary>
    public class ActionTurnEntityAdd : ActionItem<TurnManager>
    {
        private readonly INodePlayable nodePlayable;
        private readonly int? initiative;

        public ActionTurnEntityAdd(TurnManager turnManager, INodePlayable nodePlayable, int? initiative = null) : base(turnManager)
        {
            this.nodePlayable = nodePlayable;
            this.initiative = initiative;
        }

        public override void ManageGameEffects()
        {
            INodeControllable nodeControllable = nodePlayable as INodeControllable;
            if (item == null || nodeControllable == null)
            {
                return;
            }

            item.Add(nodeControllable, initiative);
        }

        public override void ManageSteps()
        {
            AppendStep(new StepUITurnEntitiesRefresh());
        }

        public override string ToString()
        {
            return base.ToString() + " node: " + nodePlayable + " initiative: " + initiative;
        }
    }
}
