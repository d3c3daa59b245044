using ZenveVik.Engine3D;
using ZenveVik.Interfaces;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Gives the camera the floor bounds it is kept in, and completes in the same frame. Without
    /// bounds the camera is no longer clamped, as after the floor it was bound to is gone.
    /// </summary>
    public class StepCameraBounds : StepItem<CameraContainer>
    {
        readonly IBoundable bounds;

        public StepCameraBounds(CameraContainer camera, IBoundable bounds = null) : base(camera)
        {
            this.bounds = bounds;
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            item.SetBounds(bounds);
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
