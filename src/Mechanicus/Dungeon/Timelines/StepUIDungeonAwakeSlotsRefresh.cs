/*
 * Timeline step that calls Refresh on the awakeLevel element of the UIContainerCommon UI when it
 * starts, and reports itself finished on its first Update.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonAwakeSlotsRefresh : Step 
    {
        public StepUIDungeonAwakeSlotsRefresh() {}

        public override void Start()
        {
            UIManager.GetUI<UIContainerCommon>().awakeLevel.Refresh();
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
