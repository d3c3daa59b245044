using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// A node of the awakening goes back to sleep: it becomes inactive until the awakening reaches
    /// its level again. What the node shows is played by its own deactivation task.
    /// </summary>
    public class ActionINodeAwakableDeactivate : ActionItem<INodeAwakable>
    {
        public ActionINodeAwakableDeactivate(INodeAwakable nodeAwakable) : base(nodeAwakable)
        {
        }

        public override void ManageGameEffects()
        {
            ActionINodeControllableSetActive.SetDataActive(item, false);
        }

        public override void ManageSteps()
        {
        }
    }
}
