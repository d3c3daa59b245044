// Stand-in for the audio library's mixer bus (FMOD.Studio.Bus): keeps its volume.
namespace FMOD.Studio
{
    public class Bus
    {
        float volume = 1f;

        public RESULT setVolume(float volume)
        {
            this.volume = volume;
            return RESULT.OK;
        }

        public RESULT getVolume(out float volume, out float finalvolume)
        {
            volume = this.volume;
            finalvolume = this.volume;
            return RESULT.OK;
        }
    }
}
