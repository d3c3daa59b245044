using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ZenveVik.GameSystems.Ui
{
    /// <summary>
    /// Selectable button that shows its state through the IUiButtonEffect components beside it and
    /// raises its pointer, selection and submit events to the UiButtonEvent components that listen.
    /// Its UiButtonConstraint components can make it non-interactable.
    /// </summary>
    public class UiButton : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum STATE
        {
            NORMAL,
            HIGHLIGHTED,
            PRESSED,
            DISABLED
        }

        public enum EVENT
        {
            ON_POINTER_ENTER,
            ON_POINTER_EXIT,
            ON_POINTER_DOWN,
            ON_POINTER_UP,
            ON_POINTER_CLICK,
            ON_SELECT,
            ON_DESELECT,
            ON_SUBMIT
        }

        public delegate void EventTriggeredHandler(UiButton button, EVENT evt, BaseEventData eventData);
        public delegate void StateUpdatedHandler(UiButton button, STATE state);

        // --------------------------------------------------------------------

        public event EventTriggeredHandler OnEventTriggered;
        public event StateUpdatedHandler OnStateUpdated;

        public STATE state { get; private set; }

        private STATE? overridedState;

        // --------------------------------------------------------------------

        /// <summary>
        /// Interactable only while the Selectable itself is, the state is not forced to DISABLED,
        /// and every enabled constraint is valid.
        /// </summary>
        public override bool IsInteractable()
        {
            if (!base.IsInteractable())
                return false;

            if (overridedState == STATE.DISABLED)
                return false;

            foreach (UiButtonConstraint constraint in GetComponents<UiButtonConstraint>())
            {
                if (constraint.enabled && !constraint.IsValid())
                    return false;
            }
            return true;
        }

        /// <summary>
        /// A state given here replaces the button's own one until null is given back.
        /// </summary>
        public void SetOverridedState(STATE? newState)
        {
            overridedState = newState;
            RefreshState();
        }

        /// <summary>
        /// Called when a constraint's answer changes, so the effects show the new state.
        /// </summary>
        public void RefreshState()
        {
            if (!IsActive())
                return;

            ApplyState(ToState(currentSelectionState), false);
        }

        /// <summary>
        /// Presses the button from code, as the keyboard and gamepad controls do.
        /// </summary>
        public void Submit()
        {
            OnSubmit(new BaseEventData(EventSystem.current));
        }

        // --------------------------------------------------------------------

        protected override void DoStateTransition(SelectionState selectionState, bool instant)
        {
            base.DoStateTransition(selectionState, instant);
            ApplyState(ToState(selectionState), instant);
        }

        private static STATE ToState(SelectionState selectionState)
        {
            switch (selectionState)
            {
                case SelectionState.Highlighted:
                case SelectionState.Selected:
                    return STATE.HIGHLIGHTED;
                case SelectionState.Pressed:
                    return STATE.PRESSED;
                case SelectionState.Disabled:
                    return STATE.DISABLED;
                default:
                    return STATE.NORMAL;
            }
        }

        /// <summary>
        /// An instant change (enable, disable) sets the effects straight to the state; any other
        /// change ends the old state and begins the new one, only when the state really changes.
        /// </summary>
        private void ApplyState(STATE newState, bool instant)
        {
            if (overridedState.HasValue)
                newState = overridedState.Value;

            if (!instant && newState == state)
                return;

            STATE oldState = state;
            state = newState;

            foreach (IUiButtonEffect effect in GetComponents<IUiButtonEffect>())
            {
                if (instant)
                    effect.PreviewState(newState);
                else
                    effect.UpdateState(oldState, newState);
            }

            OnStateUpdated?.Invoke(this, newState);
        }

        // --------------------------------------------------------------------

        private void TriggerEvent(EVENT evt, BaseEventData eventData)
        {
            OnEventTriggered?.Invoke(this, evt, eventData);
        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            base.OnPointerEnter(eventData);
            TriggerEvent(EVENT.ON_POINTER_ENTER, eventData);
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            base.OnPointerExit(eventData);
            TriggerEvent(EVENT.ON_POINTER_EXIT, eventData);
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            if (IsActive() && IsInteractable())
                TriggerEvent(EVENT.ON_POINTER_DOWN, eventData);
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            if (IsActive() && IsInteractable())
                TriggerEvent(EVENT.ON_POINTER_UP, eventData);
        }

        /// <summary>
        /// A click is refused while the button is not interactable.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable())
                return;

            TriggerEvent(EVENT.ON_POINTER_CLICK, eventData);
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            TriggerEvent(EVENT.ON_SELECT, eventData);
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            base.OnDeselect(eventData);
            TriggerEvent(EVENT.ON_DESELECT, eventData);
        }

        /// <summary>
        /// A submit is refused while the button is not interactable.
        /// </summary>
        public void OnSubmit(BaseEventData eventData)
        {
            if (!IsActive() || !IsInteractable())
                return;

            TriggerEvent(EVENT.ON_SUBMIT, eventData);
        }
    }
}
