// Stand-in for the engine's LayerMask (UnityEngine): a 32-bit layer mask and the layer name table.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace UnityEngine
{
    [Serializable]
    [DataContract]
    public struct LayerMask : IEquatable<LayerMask>
    {
        // The engine's builtin layers; the project's own layer names are not shipped, so each
        // new name gets the next free user layer (8..31) the first time it is asked for.
        private static readonly Dictionary<string, int> layersByName = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "TransparentFX", 1 },
            { "Ignore Raycast", 2 },
            { "Water", 4 },
            { "UI", 5 },
        };
        private static readonly string[] namesByLayer = BuildNames();
        private const int FirstUserLayer = 8;

        [DataMember(Name = "value")] private int m_Mask;

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }

        private static string[] BuildNames()
        {
            string[] names = new string[32];
            foreach (KeyValuePair<string, int> pair in layersByName)
            {
                names[pair.Value] = pair.Key;
            }
            return names;
        }

        public static string LayerToName(int layer)
        {
            if (layer < 0 || layer >= 32)
            {
                return string.Empty;
            }
            return namesByLayer[layer] ?? string.Empty;
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            lock (layersByName)
            {
                int layer;
                if (layersByName.TryGetValue(layerName, out layer))
                {
                    return layer;
                }
                for (int i = FirstUserLayer; i < 32; i++)
                {
                    if (namesByLayer[i] == null)
                    {
                        namesByLayer[i] = layerName;
                        layersByName[layerName] = i;
                        return i;
                    }
                }
                return -1;
            }
        }

        /// <summary>
        /// A name that is not yet known claims the next free user layer, so it still sets a bit in
        /// the mask. Unity leaves such a name out. Only when layers 8 to 31 are all taken is a name
        /// skipped.
        /// </summary>
        public static int GetMask(params string[] layerNames)
        {
            if (layerNames == null)
            {
                throw new ArgumentNullException("layerNames");
            }
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer != -1)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }

        public override bool Equals(object other)
        {
            return other is LayerMask m && Equals(m);
        }

        public bool Equals(LayerMask other)
        {
            return m_Mask == other.m_Mask;
        }

        public override int GetHashCode()
        {
            return m_Mask;
        }

        public override string ToString()
        {
            return m_Mask.ToString();
        }
    }
}
