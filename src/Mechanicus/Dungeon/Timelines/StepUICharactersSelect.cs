using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Marks the portrait of the given unit as selected, and completes at once. Other portraits are left as they are.
    /// </summary>
    public class StepUICharactersSelect : StepItem<INodePlayable>
    {
        public StepUICharactersSelect(INodePlayable nodePlayable) : base(nodePlayable)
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
                button.Select(item);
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
