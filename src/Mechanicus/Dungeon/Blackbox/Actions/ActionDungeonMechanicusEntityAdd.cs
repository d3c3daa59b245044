using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// A spawned unit joins the squad of the expedition (once, whatever the number of calls).
    /// </summary>
    public class ActionDungeonMechanicusEntityAdd : ActionItem<INodeControllable>
    {
        public ActionDungeonMechanicusEntityAdd(INodeControllable nodeControllable) : base(nodeControllable)
        {
        }

        public override void ManageGameEffects()
        {
            DungeonManager.AddMechanicusPlayable(item);
        }

        public override void ManageSteps()
        {
        }
    }
}
