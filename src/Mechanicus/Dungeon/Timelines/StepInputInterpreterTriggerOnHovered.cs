/*
 * Fetches interpreter U from input context T and calls its TriggerOnHover with an optional screen
 * position, and completes on the first Update. U must derive from InputInterpreter and implement
 * IInputInterpreterHoverable.
 */
using ZenveVik.Inputs;
using ZenveVik.Utils.StateMachine;
using Mechanicus.Dungeon.Input;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepInputInterpreterTriggerOnHovered<T, U> : Step where T : InputContext where U : InputInterpreter, IInputInterpreterHoverable
    {
        Vector2? screenPosition;

        public StepInputInterpreterTriggerOnHovered(Vector2? screenPosition = null)
        {
            this.screenPosition = screenPosition;
        }

        public override void Start()
        {
            U u = InputManager.Get<T, U>();
            u.TriggerOnHover(screenPosition);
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
