using Mechanicus.Dungeon.Data.Libraries;
using ZenveVik.AssetLibrary;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Fades out the exploration music of the sound library, and completes in the same frame.
    /// </summary>
    public class StepExplorationFmodMusicStop : Step
    {
        public override void Start()
        {
            SoundLibrary soundLibrary = AssetLibrary.Get<SoundLibrary>();
            if (soundLibrary != null)
            {
                soundLibrary.StopExploMusic();
            }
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
