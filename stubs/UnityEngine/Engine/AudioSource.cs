// Stand-in for the engine's AudioSource (UnityEngine): keeps its volume and whether it was told to play; sounds nothing.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        bool playing;

        public float volume { get; set; } = 1f;

        public void Play()
        {
            playing = true;
        }
    }
}
