using UnityEngine;
using ZenveVik.Engine3D;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Pushes the ragdoll body closest to the ray along its direction, as a shot hitting it, and
    /// completes in the same frame. The ragdoll must be active.
    /// </summary>
    public class StepNodeRenderer3DModelRagdollRayPush : StepItem<NodeRenderer3DModel>
    {
        readonly Ray ray;
        readonly float strength;

        public StepNodeRenderer3DModelRagdollRayPush(NodeRenderer3DModel model, Ray ray, float strength) : base(model)
        {
            this.ray = ray;
            this.strength = strength;
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            item.RagdollRayPush(ray, strength);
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
