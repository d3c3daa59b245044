using System;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Calls the method when its turn on the layer comes, and completes in the same frame.
    /// </summary>
    public class StepCallMethod : Step
    {
        readonly Action method;

        public StepCallMethod(Action method)
        {
            this.method = method;
        }

        public override void Start()
        {
            if (method != null)
            {
                method();
            }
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
