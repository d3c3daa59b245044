/*
 * Timeline step that shows the awakeLevel element held by the UIContainerCommon UI when it starts,
 * and reports itself finished on its first Update.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonAwakeShow : Step 
    {
        public StepUIDungeonAwakeShow() {}

        public override void Start()
        {
            UIManager.GetUI<UIContainerCommon>().awakeLevel.Show();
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
