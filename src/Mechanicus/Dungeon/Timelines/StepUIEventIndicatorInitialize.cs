/*
 * Timeline step that calls InjectEvents on the UIExploTeamIndicator panel when it starts, and
 * reports itself finished on its first Update.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIEventIndicatorInitialize: Step 
    {
        public StepUIEventIndicatorInitialize() {}

        public override void Start()
        {
            UIManager.GetUI<UIExploTeamIndicator>().InjectEvents();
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
