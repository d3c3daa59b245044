using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Makes the door event clickable from its room: the colliders of the door turn on, so pointing
    /// at it triggers the event. Completes in the same frame.
    /// </summary>
    public class StepRoomTileEventTriggerShow : StepItem<INodeDungeonEventDoor>
    {
        public StepRoomTileEventTriggerShow(INodeDungeonEventDoor door) : base(door)
        {
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }

            GameObject gameObject = item.GetGameObject();
            if (gameObject == null)
            {
                return;
            }

            foreach (Collider collider in gameObject.GetComponentsInChildren<Collider>(true))
            {
                collider.enabled = true;
            }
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
