// Stand-in for the engine's Animator (UnityEngine): keeps the parameters and triggers it is given and the playback speed; animates nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly HashSet<string> triggers = new HashSet<string>();

        public float speed { get; set; } = 1f;

        /// <summary>The parameters of the animator's controller: none unless a model sets them.</summary>
        public AnimatorControllerParameter[] parameters { get; set; } = new AnimatorControllerParameter[0];

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
    }
}
