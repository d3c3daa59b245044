/*
 * Switches the input manager to input context type T at a given context index, 0 by default, when
 * the step starts, and finishes on its first Update.
 */
using ZenveVik.Inputs;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepInputContext<T> : Step where T : InputContext
    {
        int contextIndex;

        public StepInputContext(int contextIndex = 0)
        {
            this.contextIndex = contextIndex;
        }

        public override void Start()
        {
            InputManager.SetContext<T>(contextIndex);
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {
        }
    }
}
