// Stand-in for the engine's ParticleSystem (UnityEngine): remembers whether it was told to play; emits and draws nothing.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        bool playing;

        public void Play()
        {
            playing = true;
        }

        /// <summary>Removes the live particles; the stand-in has none, and playing goes on.</summary>
        public void Clear()
        {
        }
    }
}
