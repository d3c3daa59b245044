/*
 * A timeline step that hands its stored name and value to Unity's Shader.SetGlobalFloat on Start,
 * so every material reading that global sees the value.
 */
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Sets a global shader value, and completes in the same frame.
    /// </summary>
    public class StepShaderGlobalFloat : Step
    {
        readonly string name;
        readonly float value;

        public StepShaderGlobalFloat(string name, float value)
        {
            this.name = name;
            this.value = value;
        }

        public override void Start()
        {
            Shader.SetGlobalFloat(name, value);
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        /// <summary>
        /// Nothing is restored here, so the value stays set after the step; only another set of the
        /// same name changes it.
        /// </summary>
        public override void End()
        {

        }

        public override string ToString()
        {
            return base.ToString() + " " + name + ": " + value;
        }
    }
}
