/*
 * Timeline step that hides the UIControl panel in Start; Update returns true at once and End does
 * nothing, so the step takes no time.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIControlHide : Step
    {
        public StepUIControlHide() {}

        public override void Start()
        {
            UIManager.GetUI<UIControl>().Hide();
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
