using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// The squad enters an event: it is the current event of the expedition (saved with it) until
    /// it ends, and the prompt that offered it goes away.
    /// </summary>
    public class ActionDungeonEventTriggered : ActionItem<INodeDungeonEvent>
    {
        public ActionDungeonEventTriggered(INodeDungeonEvent nodeDungeonEvent) : base(nodeDungeonEvent)
        {
        }

        public override void ManageGameEffects()
        {
            DungeonManager.dungeonEvent = item;
        }

        public override void ManageSteps()
        {
            if (item == null)
            {
                return;
            }

            AppendStep(new StepUIDungeonEventTriggerHide(item));
        }
    }
}
