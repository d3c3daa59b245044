/*
 * Maps keyboard input for controllable nodes to events. Tab press raises OnNext. Shift press, hold
 * and release raise OnStartSelectMode, OnHoldSelectMode and OnEndSelectMode, so listeners see one
 * start, repeated holds, then one end.
 */
using System;
using ZenveVik.Inputs;

namespace Mechanicus.Dungeon.Input
{
    public class InputInterpreterINodeControllable : InputInterpreterComponent<Entities.INodeControllable>
    {
        public event Action OnNext;
        public event Action OnStartSelectMode;
        public event Action OnHoldSelectMode;
        public event Action OnEndSelectMode;
        public event Action OnResetFocus;

        public override void CleanEvents()
        {
            // Setting each event to null drops every subscriber at once.
            OnNext = null;
            OnStartSelectMode = null;
            OnHoldSelectMode = null;
            OnEndSelectMode = null;
            OnResetFocus = null;
        }

        protected override void SetupBindings()
        {
            // The generic component base sets up its bindings first, and these are added alongside
            // them.
            base.SetupBindings();

            AddActionCallback(InputEnum.RAW.KEY_TAB_DOWN, Next);
            AddActionCallback(InputEnum.RAW.KEY_SHIFT_DOWN, StartSelectMode);
            AddActionCallback(InputEnum.RAW.KEY_SHIFT, HoldSelectMode);
            AddActionCallback(InputEnum.RAW.KEY_SHIFT_UP, EndSelectMode);
        }

        private void Next()
        {
            OnNext?.Invoke();
        }

        private void StartSelectMode()
        {
            OnStartSelectMode?.Invoke();
        }

        private void HoldSelectMode()
        {
            OnHoldSelectMode?.Invoke();
        }

        private void EndSelectMode()
        {
            OnEndSelectMode?.Invoke();
        }

        private void ResetFocus()
        {
            OnResetFocus?.Invoke();
        }
    }
}
