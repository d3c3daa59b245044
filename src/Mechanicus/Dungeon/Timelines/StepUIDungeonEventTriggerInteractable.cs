/*
 * Timeline step that toggles whether the preview of one dungeon event node can be interacted with.
 * The node goes to the StepItem base and comes back as item, which Start passes with the stored
 * flag to UIExploEventsPreview.Interactable.
 */
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonEventTriggerInteractable: StepItem<INodeDungeonEvent>
    {
        private INodeDungeonEvent nodeEvent;
        private bool interactable;
        
        public StepUIDungeonEventTriggerInteractable(INodeDungeonEvent nodeEvent, bool interactable) : base(nodeEvent)
        {
            this.interactable = interactable;
        }

        public override void Start()
        {
            UIManager.GetUI<UIExploEventsPreview>().Interactable(item, interactable);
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
