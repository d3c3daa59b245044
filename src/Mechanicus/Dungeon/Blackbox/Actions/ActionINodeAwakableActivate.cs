using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// A node waiting for the awakening (a sleeping unit, a dormant trap) wakes up: it becomes
    /// active. Activating an awake node changes nothing. What the node shows when it wakes is
    /// played by its own activation task.
    /// </summary>
    public class ActionINodeAwakableActivate : ActionItem<INodeAwakable>
    {
        public ActionINodeAwakableActivate(INodeAwakable nodeAwakable) : base(nodeAwakable)
        {
        }

        public override void ManageGameEffects()
        {
            ActionINodeControllableSetActive.SetDataActive(item, true);
        }

        public override void ManageSteps()
        {
        }
    }
}
