/*
 * Timeline step that hides the preview of one dungeon event node. The node is handed to the
 * StepItem base, which exposes it as item for UIExploEventsPreview.Hide in Start.
 */
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonEventTriggerHide: StepItem<INodeDungeonEvent>
    {
        public StepUIDungeonEventTriggerHide(INodeDungeonEvent nodeEvent) : base(nodeEvent) {}

        public override void Start()
        {
            UIManager.GetUI<UIExploEventsPreview>().Hide(item);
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
