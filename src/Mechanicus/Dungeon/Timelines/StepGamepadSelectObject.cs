/*
 * Passes a GameObject to ControllerManager.SetSelectedObject when the step starts and finishes on
 * its first Update. The parameter defaults to null, so a call without an argument passes null as
 * the selection.
 */
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepGamepadSelectObject : Step
    {
        readonly GameObject go;

        public StepGamepadSelectObject(GameObject go = null)
        {
            this.go = go;
        }

        public override void Start()
        {
            ControllerManager.SetSelectedObject(go);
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
