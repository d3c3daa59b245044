// Stand-in for the audio library's mixer bus (FMOD.Studio.Bus): keeps its volume and mute; the master bus ("bus:/") stops every event.
namespace FMOD.Studio
{
    public class Bus
    {
        readonly string path;
        float volume = 1f;
        bool mute;

        internal Bus(string path)
        {
            this.path = path;
        }

        public RESULT setVolume(float volume)
        {
            this.volume = volume;
            return RESULT.OK;
        }

        public RESULT getVolume(out float volume, out float finalvolume)
        {
            volume = this.volume;
            finalvolume = mute ? 0f : this.volume;
            return RESULT.OK;
        }

        public RESULT setMute(bool mute)
        {
            this.mute = mute;
            return RESULT.OK;
        }

        public RESULT getMute(out bool mute)
        {
            mute = this.mute;
            return RESULT.OK;
        }

        // No event is routed to a bus here, so only the master bus, which holds them all, has events to stop.
        public RESULT stopAllEvents(STOP_MODE mode)
        {
            if (path.TrimEnd('/').Equals("bus:", System.StringComparison.OrdinalIgnoreCase))
                foreach (EventInstance instance in new System.Collections.Generic.List<EventInstance>(EventInstance.Live))
                    instance.stop(mode);
            return RESULT.OK;
        }
    }
}
