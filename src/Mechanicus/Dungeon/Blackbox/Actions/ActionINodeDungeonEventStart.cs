using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// An event of the map is met for the first time: it counts as started, so meeting it again
    /// does not start it anew. Its dialog is shown by the task.
    /// </summary>
    public class ActionINodeDungeonEventStart : ActionItem<INodeDungeonEvent>
    {
        public ActionINodeDungeonEventStart(INodeDungeonEvent nodeDungeonEvent) : base(nodeDungeonEvent)
        {
        }

        public override void ManageGameEffects()
        {
            if (item == null)
            {
                return;
            }

            item.IsStarted = true;
        }

        public override void ManageSteps()
        {
        }
    }
}
