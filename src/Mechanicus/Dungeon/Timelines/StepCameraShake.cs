using ZenveVik.Engine3D;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Shakes the camera with the given trauma, and completes in the same frame; the shake fades
    /// on its own.
    /// </summary>
    public class StepCameraShake : StepItem<CameraContainer>
    {
        readonly float trauma;

        public StepCameraShake(CameraContainer camera, float trauma) : base(camera)
        {
            this.trauma = trauma;
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            item.Shake(trauma);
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
