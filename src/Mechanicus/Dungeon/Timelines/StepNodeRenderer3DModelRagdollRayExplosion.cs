using UnityEngine;
using ZenveVik.Engine3D;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Blows every ragdoll body away from the start of the ray, as an explosion, and completes in
    /// the same frame. The ragdoll must be active.
    /// </summary>
    public class StepNodeRenderer3DModelRagdollRayExplosion : StepItem<NodeRenderer3DModel>
    {
        readonly Ray ray;
        readonly float strength;

        public StepNodeRenderer3DModelRagdollRayExplosion(NodeRenderer3DModel model, Ray ray, float strength) : base(model)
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
            item.RagdollRayExplosion(ray, strength);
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
