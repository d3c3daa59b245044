// Stand-in for the audio library's events (FMOD.Studio): an event instance that plays nothing but keeps what is set on it
// (playback state, parameters, volume, pause, 3D position), and the description it was made from.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FMOD.Studio
{
    public enum PLAYBACK_STATE
    {
        PLAYING,
        SUSTAINING,
        STOPPED,
        STARTING,
        STOPPING
    }

    public enum STOP_MODE
    {
        ALLOWFADEOUT,
        IMMEDIATE
    }

    public class EventDescription
    {
        readonly string path;

        internal EventDescription(string path)
        {
            this.path = path;
        }

        public RESULT getPath(out string path)
        {
            path = this.path;
            return RESULT.OK;
        }
    }

    public class EventInstance
    {
        // Instances made and not yet released; the master bus stops them all.
        internal static readonly HashSet<EventInstance> Live = new HashSet<EventInstance>();

        readonly EventDescription description;
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
        PLAYBACK_STATE state = PLAYBACK_STATE.STOPPED;
        float volume = 1f;
        bool paused;
        bool released;
        ATTRIBUTES_3D attributes;
        Transform attachedTransform;

        internal EventInstance(EventDescription description)
        {
            this.description = description;
            Live.Add(this);
        }

        public bool isValid()
        {
            return !released;
        }

        public RESULT getDescription(out EventDescription description)
        {
            description = released ? null : this.description;
            return released ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        // Nothing is heard, so a started instance is playing at once and stays so until stopped.
        public RESULT start()
        {
            if (released)
                return RESULT.ERR_INVALID_HANDLE;
            state = PLAYBACK_STATE.PLAYING;
            return RESULT.OK;
        }

        public RESULT stop(STOP_MODE mode)
        {
            if (released)
                return RESULT.ERR_INVALID_HANDLE;
            state = PLAYBACK_STATE.STOPPED;
            return RESULT.OK;
        }

        public RESULT release()
        {
            if (released)
                return RESULT.ERR_INVALID_HANDLE;
            released = true;
            state = PLAYBACK_STATE.STOPPED;
            attachedTransform = null;
            Live.Remove(this);
            return RESULT.OK;
        }

        public RESULT getPlaybackState(out PLAYBACK_STATE state)
        {
            state = this.state;
            return released ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT setParameterValue(string name, float value)
        {
            if (released)
                return RESULT.ERR_INVALID_HANDLE;
            parameters[name ?? ""] = value;
            return RESULT.OK;
        }

        public RESULT getParameterValue(string name, out float value, out float finalvalue)
        {
            RESULT result = ReadParameter(name, out value);
            finalvalue = value;
            return result;
        }

        public RESULT setParameterByName(string name, float value, bool ignoreseekspeed = false)
        {
            return setParameterValue(name, value);
        }

        public RESULT getParameterByName(string name, out float value, out float finalvalue)
        {
            return getParameterValue(name, out value, out finalvalue);
        }

        RESULT ReadParameter(string name, out float value)
        {
            value = 0f;
            if (released)
                return RESULT.ERR_INVALID_HANDLE;
            return parameters.TryGetValue(name ?? "", out value) ? RESULT.OK : RESULT.ERR_EVENT_NOTFOUND;
        }

        public RESULT setVolume(float volume)
        {
            if (released)
                return RESULT.ERR_INVALID_HANDLE;
            this.volume = volume;
            return RESULT.OK;
        }

        public RESULT getVolume(out float volume, out float finalvolume)
        {
            volume = released ? 0f : this.volume;
            finalvolume = volume;
            return released ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT setPaused(bool paused)
        {
            if (released)
                return RESULT.ERR_INVALID_HANDLE;
            this.paused = paused;
            return RESULT.OK;
        }

        public RESULT getPaused(out bool paused)
        {
            paused = !released && this.paused;
            return released ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT set3DAttributes(ATTRIBUTES_3D attributes)
        {
            if (released)
                return RESULT.ERR_INVALID_HANDLE;
            this.attributes = attributes;
            return RESULT.OK;
        }

        // While attached to a live transform the position and orientation follow it.
        public RESULT get3DAttributes(out ATTRIBUTES_3D attributes)
        {
            if (attachedTransform != null)
                this.attributes = FromTransform(attachedTransform, this.attributes.velocity);
            attributes = this.attributes;
            return released ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        internal void Attach(Transform transform)
        {
            if (released)
                return;
            attachedTransform = transform;
            if (transform != null)
                attributes = FromTransform(transform, attributes.velocity);
        }

        static ATTRIBUTES_3D FromTransform(Transform transform, VECTOR velocity)
        {
            return new ATTRIBUTES_3D
            {
                position = ToVector(transform.position),
                velocity = velocity,
                forward = ToVector(transform.forward),
                up = ToVector(transform.up)
            };
        }

        static VECTOR ToVector(Vector3 v)
        {
            return new VECTOR { x = v.x, y = v.y, z = v.z };
        }
    }
}
