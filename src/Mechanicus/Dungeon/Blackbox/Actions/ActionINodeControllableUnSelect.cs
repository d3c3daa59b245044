using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// The unit loses the selection at the end of its control: its selection marker goes and,
    /// for a unit of the squad, its portrait is unselected in the character bar.
    /// </summary>
    public class ActionINodeControllableUnSelect : ActionItem<INodeControllable>
    {
        public ActionINodeControllableUnSelect(INodeControllable nodeControllable) : base(nodeControllable)
        {
        }

        public override void ManageGameEffects()
        {
        }

        public override void ManageSteps()
        {
            if (item == null || item.Get() == null)
            {
                return;
            }

            AppendStep(new StepHUDINodeUnSelect(item));
            if (DungeonManager.GetAllMechanicusPlayable().Contains(item))
            {
                AppendStep(new StepUICharactersUnSelect(item));
            }
        }
    }
}
