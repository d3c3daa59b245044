/*
 * Timeline step that asks UIExploEvent to show the action choices of a DungeonEventDialogInfo. The
 * dialog is kept from construction until Start, and the step finishes on its first Update.
 */
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonEventDialogActionsShow : Step 
    {
        private DungeonEventDialogInfo dialog;

        public StepUIDungeonEventDialogActionsShow(DungeonEventDialogInfo dialog)
        {
            this.dialog = dialog;
        }

        public override void Start()
        {
            UIManager.GetUI<UIExploEvent>().ShowDialogActions(dialog);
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
