using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// The unit whose turn it is gets the selection: its selection marker shows and, for a unit
    /// of the squad, its portrait is selected in the character bar.
    /// </summary>
    public class ActionINodeControllableSelect : ActionItem<INodeControllable>
    {
        public ActionINodeControllableSelect(INodeControllable nodeControllable) : base(nodeControllable)
        {
        }

        /// <summary>
        /// The selection is only shown: the unit playing is known by the turn order.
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

            AppendStep(new StepHUDINodeSelect(item));
            if (DungeonManager.GetAllMechanicusPlayable().Contains(item))
            {
                AppendStep(new StepUICharactersSelect(item));
            }
        }
    }
}
