using System.Collections.Generic;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Shows the container of the party portraits, and completes at once. Which portraits are
    /// visible is decided by StepUICharactersSet.
    /// </summary>
    public class StepUICharactersShow : Step
    {
        public StepUICharactersShow() {}

        public override void Start()
        {
            List<UIBtnCharacter> buttons = StepUICharactersSet.GetButtons();
            if (buttons.Count == 0)
            {
                return;
            }

            if (buttons[0].transform.parent != null)
            {
                buttons[0].transform.parent.gameObject.SetActive(true);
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
