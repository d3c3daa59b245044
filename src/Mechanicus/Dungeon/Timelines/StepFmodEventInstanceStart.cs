using ZenveVik.Utils.Fmod;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Starts an event instance with a fade in (seconds, 0 for none), and completes in the same
    /// frame while the sound plays on.
    /// </summary>
    public class StepFmodEventInstanceStart : StepItem<FmodEventInstance>
    {
        readonly float fadeIn;

        public StepFmodEventInstanceStart(FmodEventInstance eventInstance, float fadeIn = 0f) : base(eventInstance)
        {
            this.fadeIn = fadeIn;
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            item.Start(fadeIn);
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
