using Mechanicus.Dungeon.Data.Libraries;
using ZenveVik.AssetLibrary;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Starts the next exploration track of the sound library, and completes in the same frame.
    /// A track already playing goes on.
    /// </summary>
    public class StepExplorationFmodMusicStart : Step
    {
        public override void Start()
        {
            SoundLibrary soundLibrary = AssetLibrary.Get<SoundLibrary>();
            if (soundLibrary != null)
            {
                soundLibrary.StartExploMusic();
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
