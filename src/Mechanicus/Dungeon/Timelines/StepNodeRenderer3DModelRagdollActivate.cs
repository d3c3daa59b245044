using ZenveVik.Engine3D;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Stops the model's animator and lets its ragdoll fall freely, and completes in the same
    /// frame.
    /// </summary>
    public class StepNodeRenderer3DModelRagdollActivate : StepItem<NodeRenderer3DModel>
    {
        public StepNodeRenderer3DModelRagdollActivate(NodeRenderer3DModel model) : base(model)
        {
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            item.RagdollActivate();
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
