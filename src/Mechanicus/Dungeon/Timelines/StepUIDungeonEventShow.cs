/*
 * Timeline step that opens the UIExploEvent panel for one dungeon event node. The node and the
 * isFirstTime flag are captured at construction and passed to Show when Start runs; Update returns
 * true at once, so the step adds no delay.
 */
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonEventShow: Step
    {
        private INodeDungeonEvent nodeEvent;
        private bool isFirstTime;

        public StepUIDungeonEventShow(INodeDungeonEvent nodeEvent, bool isFirstTime)
        {
            this.nodeEvent = nodeEvent;
            this.isFirstTime = isFirstTime;
        }

        public override void Start()
        {
            UIManager.GetUI<UIExploEvent>().Show(nodeEvent, isFirstTime);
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
