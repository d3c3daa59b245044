/*
 * Timeline step that hides the UIExploEvent panel when it starts, then reports itself finished on
 * its first Update with no cleanup.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonEventHide: Step 
    {
        public StepUIDungeonEventHide() {}

        public override void Start()
        {
            UIManager.GetUI<UIExploEvent>().Hide();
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
