/*
 * Timeline step that opens the end-of-event dialog. It stores a Mission, a message string and a
 * success flag at construction, hands all three to UIExploEventEnd.ShowDialog in Start, and
 * finishes on its first Update.
 */
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonEventEndDialogShow: Step 
    {
        private readonly Mission mission;
        private readonly string message;
        private readonly bool success;

        public StepUIDungeonEventEndDialogShow(Mission mission, string message, bool success)
        {
            this.mission = mission;
            this.message = message;
            this.success = success;
        }

        public override void Start()
        {
            UIManager.GetUI<UIExploEventEnd>().ShowDialog(mission, message, success);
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
