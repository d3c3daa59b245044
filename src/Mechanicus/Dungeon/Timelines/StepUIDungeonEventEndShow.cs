/*
 * Timeline step that shows the UIExploEventEnd panel when it starts, then reports itself finished
 * on its first Update with no cleanup.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonEventEndShow: Step
    {
        public StepUIDungeonEventEndShow() {}

        public override void Start()
        {
            UIManager.GetUI<UIExploEventEnd>().Show();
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
