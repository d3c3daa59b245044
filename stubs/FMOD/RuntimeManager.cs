// Stand-in for the audio library's engine integration (FMODUnity): RuntimeManager plays one-shots (nothing is heard or recorded),
// makes event instances and hands out buses by path; EventRefAttribute marks a string field holding an event path.
using System;
using System.Collections.Generic;
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity
{
    public static class RuntimeManager
    {
        static readonly Dictionary<string, Bus> buses = new Dictionary<string, Bus>(StringComparer.OrdinalIgnoreCase);

        public static void PlayOneShot(string path, Vector3 position = default(Vector3))
        {
        }

        public static void PlayOneShotAttached(string path, GameObject gameObject)
        {
        }

        public static EventInstance CreateInstance(string path)
        {
            return new EventInstance();
        }

        // The same path always gives the same bus, so a volume set on it reads back.
        public static Bus GetBus(string path)
        {
            string key = path ?? "";
            if (!buses.TryGetValue(key, out Bus bus))
            {
                bus = new Bus();
                buses[key] = bus;
            }
            return bus;
        }

        public static void AttachInstanceToGameObject(EventInstance instance, Transform transform, Rigidbody rigidBody)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class EventRefAttribute : PropertyAttribute
    {
    }
}
