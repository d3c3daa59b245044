using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// An event is over: it counts as ended and, when it is the current event, the squad is no
    /// longer in an event (nor waiting for the actions of a won fight). Its panel closes.
    /// </summary>
    public class ActionINodeDungeonEventEnd : ActionItem<INodeDungeonEvent>
    {
        public ActionINodeDungeonEventEnd(INodeDungeonEvent nodeDungeonEvent) : base(nodeDungeonEvent)
        {
        }

        public override void ManageGameEffects()
        {
            if (item == null)
            {
                return;
            }

            item.IsEnded = true;
            if (DungeonManager.dungeonEvent == item)
            {
                DungeonManager.dungeonEvent = null;
                DungeonManager.dungeonEventActionVictory = null;
            }
        }

        public override void ManageSteps()
        {
            AppendStep(new StepUIDungeonEventHide());
            if (item != null)
            {
                AppendStep(new StepUIDungeonEventTriggerHide(item));
            }
        }
    }
}
