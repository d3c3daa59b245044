using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Timeline step that shows the preview of one dungeon event node. The node is handed to the
    /// StepItem base, which exposes it as item for UIExploEventsPreview.Show in Start.
    /// </summary>
    public class StepUIDungeonEventTriggerShow: StepItem<INodeDungeonEvent>
    {
        public StepUIDungeonEventTriggerShow(INodeDungeonEvent nodeEvent) : base(nodeEvent) {}

        public override void Start()
        {
            UIManager.GetUI<UIExploEventsPreview>().Show(item);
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
