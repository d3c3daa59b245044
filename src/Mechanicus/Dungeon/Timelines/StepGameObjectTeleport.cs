using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Puts the game object at a world position with no tween, and completes in the same frame.
    /// </summary>
    public class StepGameObjectTeleport : StepItem<GameObject>
    {
        readonly Vector3 destination;

        public StepGameObjectTeleport(GameObject gameObject, Vector3 destination) : base(gameObject)
        {
            this.destination = destination;
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            item.transform.position = destination;
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {

        }

        public override string ToString()
        {
            return base.ToString() + " to: " + destination;
        }
    }
}
