using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Puts an entry in the battle's turn order just before another one, as a timed buff shown
    /// before the turn of the unit that holds it.
    /// </summary>
    public class ActionTurnEntityAddBefore : ActionItem<TurnManager>
    {
        private readonly ITurnEntity turnEntity;
        private readonly ITurnEntity before;

        public ActionTurnEntityAddBefore(TurnManager turnManager, ITurnEntity turnEntity, ITurnEntity before) : base(turnManager)
        {
            this.turnEntity = turnEntity;
            this.before = before;
        }

        public override void ManageGameEffects()
        {
            if (item == null || turnEntity == null)
            {
                return;
            }

            item.AddBefore(turnEntity, before);
        }

        public override void ManageSteps()
        {
            AppendStep(new StepUITurnEntitiesRefresh());
        }

        public override string ToString()
        {
            return base.ToString() + " entity: " + turnEntity + " before: " + before;
        }
    }
}
