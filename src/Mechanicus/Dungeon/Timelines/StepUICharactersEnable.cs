using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Makes the party portraits clickable again, with their normal picture, and completes at once.
    /// </summary>
    public class StepUICharactersEnable : Step
    {
        public StepUICharactersEnable() {}

        public override void Start()
        {
            List<UIBtnCharacter> buttons = StepUICharactersSet.GetButtons();

            // Each portrait only reacts to the unit it is bound to, so every unit of the squad is
            // offered to every portrait.
            foreach (INodePlayable nodePlayable in DungeonManager.GetAllMechanicusPlayable())
            {
                foreach (UIBtnCharacter button in buttons)
                {
                    button.Enable(nodePlayable);
                }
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
