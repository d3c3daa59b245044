/*
 * Holds no state, calls GameContextSystem.ResetContexts when started, and reports completion on
 * its first Update.
 */
using ZenveVik.GameSystems.Contexts;
using UnityEngine;


namespace Mechanicus.Dungeon.Timelines
{
    public class StepGameContextReset : Step
    {
        public StepGameContextReset()
        {
        }

        public override void Start()
        {
            GameContextSystem.ResetContexts();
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
