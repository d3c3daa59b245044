// Stand-in for the engine's Material and MaterialPropertyBlock (UnityEngine): named shader properties kept as plain state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        /// <summary>A copy of the source material with all its property values.</summary>
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (KeyValuePair<string, float> pair in source.floats)
                floats[pair.Key] = pair.Value;
            foreach (KeyValuePair<string, Color> pair in source.colors)
                colors[pair.Key] = pair.Value;
        }

        public Shader shader { get; set; }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        /// <summary>The stored value; 0 for a property never set.</summary>
        public float GetFloat(string name)
        {
            return floats.TryGetValue(name, out float value) ? value : 0f;
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        /// <summary>The stored value; clear black for a property never set.</summary>
        public Color GetColor(string name)
        {
            return colors.TryGetValue(name, out Color value) ? value : default(Color);
        }
    }

    public sealed class MaterialPropertyBlock
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        internal void CopyTo(MaterialPropertyBlock target)
        {
            target.floats.Clear();
            foreach (KeyValuePair<string, float> pair in floats)
                target.floats[pair.Key] = pair.Value;
        }
    }
}
