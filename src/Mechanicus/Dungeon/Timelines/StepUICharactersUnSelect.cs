using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Marks the portrait of the given unit as no longer selected, and completes at once.
    /// </summary>
    public class StepUICharactersUnSelect : StepItem<INodePlayable>
    {
        public StepUICharactersUnSelect(INodePlayable nodePlayable) : base(nodePlayable)
        {
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }

            // Each portrait only reacts to the unit it is bound to.
            foreach (UIBtnCharacter button in StepUICharactersSet.GetButtons())
            {
                button.UnSelect(item);
            }
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {
        }
    }
}
