/*
 * Timeline step that disables the UIControl panel when it starts, then reports itself finished on
 * its first Update with nothing left to undo.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIControlDisable : Step
    {
        public StepUIControlDisable() {}

        public override void Start()
        {
            UIManager.GetUI<UIControl>().Disable();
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
