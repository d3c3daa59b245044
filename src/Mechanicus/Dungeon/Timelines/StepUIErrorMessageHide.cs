/*
 * Timeline step that hides the UIErrorMessage panel when it starts, then reports itself finished
 * on its first Update with no cleanup.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIErrorMessageHide : Step
    {
        public StepUIErrorMessageHide() {}

        public override void Start()
        {
            UIManager.GetUI<UIErrorMessage>().Hide();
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
