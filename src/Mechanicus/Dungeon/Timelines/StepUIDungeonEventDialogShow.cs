/*
 * Timeline step that shows one DungeonEventDialogInfo on the UIExploEvent panel. The dialog and
 * the isVictoryAction flag are captured at construction and passed together to ShowDialog when
 * Start runs. Update returns true at once, so the step adds no delay.
 */
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonEventDialogShow : Step 
    {
        private DungeonEventDialogInfo dialog;
        private readonly bool isVictoryAction;

        public StepUIDungeonEventDialogShow(DungeonEventDialogInfo dialog, bool isVictoryAction)
        {
            this.dialog = dialog;
            this.isVictoryAction = isVictoryAction;
        }

        public override void Start()
        {
            UIManager.GetUI<UIExploEvent>().ShowDialog(dialog, isVictoryAction);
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
