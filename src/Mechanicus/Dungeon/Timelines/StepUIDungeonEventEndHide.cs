/*
 * Timeline step that hides the UIExploEventEnd panel when it starts, then reports itself finished
 * on its first Update with no cleanup.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonEventEndHide: Step
    {
        public StepUIDungeonEventEndHide() {}

        public override void Start()
        {
            UIManager.GetUI<UIExploEventEnd>().Hide();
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
