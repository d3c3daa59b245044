using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Moves a transform under a new parent, keeping its world placement or its local one, and
    /// completes in the same frame.
    /// </summary>
    public class StepTransformReparent : StepItem<Transform>
    {
        readonly Transform parent;
        readonly bool worldPositionStays;

        public StepTransformReparent(Transform transform, Transform parent, bool worldPositionStays = true) : base(transform)
        {
            this.parent = parent;
            this.worldPositionStays = worldPositionStays;
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            item.SetParent(parent, worldPositionStays);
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
