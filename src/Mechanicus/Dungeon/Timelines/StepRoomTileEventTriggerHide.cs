using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Stops the door event being clickable from its room: the colliders of the door turn off, while
    /// the door itself stays shown. Completes in the same frame.
    /// </summary>
    public class StepRoomTileEventTriggerHide : StepItem<INodeDungeonEventDoor>
    {
        public StepRoomTileEventTriggerHide(INodeDungeonEventDoor door) : base(door)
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
                collider.enabled = false;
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
