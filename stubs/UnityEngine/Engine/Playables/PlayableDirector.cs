// Stand-in for the engine's PlayableDirector (UnityEngine.Playables): the timeline player, whose pause state is kept; it plays no timeline.
namespace UnityEngine.Playables
{
    public sealed class PlayableDirector : Behaviour
    {
        bool paused;

        public void Pause()
        {
            paused = true;
        }

        public void Resume()
        {
            paused = false;
        }
    }
}
