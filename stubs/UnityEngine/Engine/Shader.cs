// Stand-in for the engine's Shader (UnityEngine): shaders by name, and the global shader values kept so they can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> byName = new Dictionary<string, Shader>();
        static readonly Dictionary<string, float> globalFloats = new Dictionary<string, float>();
        static readonly Dictionary<string, Color> globalColors = new Dictionary<string, Color>();

        /// <summary>The shader of that name; the same object for the same name.</summary>
        public static Shader Find(string name)
        {
            if (name == null)
                return null;
            if (!byName.TryGetValue(name, out Shader shader) || shader == null)
            {
                shader = new Shader { name = name };
                byName[name] = shader;
            }
            return shader;
        }

        public static void SetGlobalFloat(string name, float value)
        {
            globalFloats[name] = value;
            Debug.Log("Shader global " + name + " = " + value);
        }

        /// <summary>The value last set; 0 when never set.</summary>
        public static float GetGlobalFloat(string name)
        {
            return globalFloats.TryGetValue(name, out float value) ? value : 0f;
        }

        public static void SetGlobalColor(string name, Color value)
        {
            globalColors[name] = value;
            Debug.Log("Shader global " + name + " = " + value);
        }

        /// <summary>The value last set; clear black when never set.</summary>
        public static Color GetGlobalColor(string name)
        {
            return globalColors.TryGetValue(name, out Color value) ? value : default(Color);
        }
    }
}
