// Stand-in for the audio library's events (FMOD.Studio): an event instance that plays nothing but keeps its playback state
// and volume.
namespace FMOD.Studio
{
    public enum PLAYBACK_STATE
    {
        PLAYING,
        STOPPED
    }

    public enum STOP_MODE
    {
        ALLOWFADEOUT,
        IMMEDIATE
    }

    public class EventInstance
    {
        PLAYBACK_STATE state = PLAYBACK_STATE.STOPPED;
        float volume = 1f;

        // Nothing is heard, so a started instance is playing at once and stays so until stopped.
        public RESULT start()
        {
            state = PLAYBACK_STATE.PLAYING;
            return RESULT.OK;
        }

        public RESULT stop(STOP_MODE mode)
        {
            state = PLAYBACK_STATE.STOPPED;
            return RESULT.OK;
        }

        public RESULT getPlaybackState(out PLAYBACK_STATE state)
        {
            state = this.state;
            return RESULT.OK;
        }

        public RESULT setVolume(float volume)
        {
            this.volume = volume;
            return RESULT.OK;
        }

        public RESULT getVolume(out float volume, out float finalvolume)
        {
            volume = this.volume;
            finalvolume = volume;
            return RESULT.OK;
        }

        public RESULT set3DAttributes(ATTRIBUTES_3D attributes)
        {
            return RESULT.OK;
        }
    }
}
