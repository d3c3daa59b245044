/*
 * Fetches the InputInterpreterMouse of input context T and calls its TriggerOnCursorMoving when
 * the step starts. It completes on the first Update.
 */
using ZenveVik.Inputs;
using ZenveVik.Utils.StateMachine;
using Mechanicus.Dungeon.Input;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepInputInterpreterTriggerOnCursorMoving<T> : Step where T : InputContext
    {
        Vector2? screenPosition;

        public StepInputInterpreterTriggerOnCursorMoving(Vector2? screenPosition = null)
        {
            this.screenPosition = screenPosition;
        }

        public override void Start()
        {
            InputManager.Get<T, InputInterpreterMouse>().TriggerOnCursorMoving();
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
