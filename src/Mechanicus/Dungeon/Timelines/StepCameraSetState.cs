using ZenveVik.Engine3D;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Switches the camera mode, and completes in the same frame; the camera tweens to the new
    /// mode on its own.
    /// </summary>
    public class StepCameraSetState : StepItem<CameraContainer>
    {
        readonly CameraContainer.MOD mod;

        public StepCameraSetState(CameraContainer camera, CameraContainer.MOD mod) : base(camera)
        {
            this.mod = mod;
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            item.SetState(mod);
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
            return base.ToString() + " mod: " + mod;
        }
    }
}
