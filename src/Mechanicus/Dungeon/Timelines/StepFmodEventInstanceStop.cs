using ZenveVik.Utils.Fmod;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Stops an event instance with a fade out (seconds, 0 for none), and completes in the same
    /// frame while the sound fades.
    /// </summary>
    public class StepFmodEventInstanceStop : StepItem<FmodEventInstance>
    {
        readonly float fadeOut;

        public StepFmodEventInstanceStop(FmodEventInstance eventInstance, float fadeOut = 0f) : base(eventInstance)
        {
            this.fadeOut = fadeOut;
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            item.Stop(fadeOut);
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
