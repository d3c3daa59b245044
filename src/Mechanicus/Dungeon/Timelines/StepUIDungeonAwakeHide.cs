/*
 * Timeline step that hides the awakeLevel element held by the UIContainerCommon UI when it starts,
 * and reports itself finished on its first Update.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonAwakeHide : Step 
    {
        public StepUIDungeonAwakeHide() {}

        public override void Start()
        {
            UIManager.GetUI<UIContainerCommon>().awakeLevel.Hide();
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
