/*
 * Translates raw gamepad bindings into typed events for stick movement, submit and cancel, and
 * button press and release. SetupBindings registers range callbacks for the four stick axes and
 * action callbacks for each button's press and release, and each callback forwards to one or two
 * events. Stick axes are built up one component at a time in static fields, and only the vertical
 * update raises the stick event, carrying both components. Submit and Cancel raise their own event
 * plus an ACTION down event, and their releases raise only the ACTION up event; shoulder and
 * top-row buttons raise CONTROLLER_MAPPING down and up events instead.
 */
using ZenveVik.Inputs;
using System;
using System.Collections.Generic;
using UnityEngine;
using static Mechanicus.Dungeon.Data.Libraries.ControllerManager;

namespace Mechanicus.Dungeon.Input
{
    public class InputInterpreterGamepad : InputInterpreter
    {
        #region Public Events
        public event Action<Vector2> OnLeftStickAxis;
        public event Action<Vector2> OnRightStickAxis;

        public event Action OnSubmit;
        public event Action OnCancel;

        public event Action<CONTROLLER_MAPPING> OnDown;
        public event Action<ACTION> OnDownAction;
        public event Action<CONTROLLER_MAPPING> OnUp;
        public event Action<ACTION> OnUpAction;
        #endregion

        #region Private Attributes
        /// <summary>
        /// These fields are static, so every instance shares the values and they persist until
        /// Reset zeros them.
        /// </summary>
        private static Vector2 leftStickAxis;
        private static Vector2 rightStickAxis;
        #endregion

        /// <summary>
        /// Drops all subscribers at once. Handlers added elsewhere must be added again before they
        /// receive events.
        /// </summary>
        public override void CleanEvents()
        {
            OnLeftStickAxis = null;
            OnRightStickAxis = null;
            OnSubmit = null;
            OnCancel = null;
            OnDown = null;
            OnDownAction = null;
            OnUp = null;
            OnUpAction = null;
        }

        protected override void Reset()
        {
            leftStickAxis = Vector2.zero;
            rightStickAxis = Vector2.zero;
        }

        /// <summary>
        /// Each button has a pressed binding and a separate _UP binding, which route to the down
        /// events and the up events respectively.
        /// </summary>
        protected override void SetupBindings()
        {
            // callbacks
            AddRangeCallback(InputEnum.RAW.LEFT_STICK_POSITION_HORIZONTAL, LeftStickHorizontal);
            AddRangeCallback(InputEnum.RAW.LEFT_STICK_POSITION_VERTICAL, LeftStickVertical);
            AddRangeCallback(InputEnum.RAW.RIGHT_STICK_POSITION_HORIZONTAL, RightStickHorizontal);
            AddRangeCallback(InputEnum.RAW.RIGHT_STICK_POSITION_VERTICAL, RightStickVertical);
            
            AddActionCallback(InputEnum.RAW.SUBMIT, Submit);
            AddActionCallback(InputEnum.RAW.SUBMIT_UP, SubmitUp);
            AddActionCallback(InputEnum.RAW.CANCEL, Cancel);
            AddActionCallback(InputEnum.RAW.CANCEL_UP, CancelUp);

            AddActionCallback(InputEnum.RAW.LEFT_SHOULDER_1, LeftShoulder1);
            AddActionCallback(InputEnum.RAW.LEFT_SHOULDER_1_UP, LeftShoulder1Up);

            AddActionCallback(InputEnum.RAW.LEFT_SHOULDER_2, LeftShoulder2);
            AddActionCallback(InputEnum.RAW.LEFT_SHOULDER_2_UP, LeftShoulder2Up);

            AddActionCallback(InputEnum.RAW.RIGHT_SHOULDER_1, RightShoulder1);
            AddActionCallback(InputEnum.RAW.RIGHT_SHOULDER_1_UP, RightShoulder1Up);

            AddActionCallback(InputEnum.RAW.RIGHT_SHOULDER_2, RightShoulder2);
            AddActionCallback(InputEnum.RAW.RIGHT_SHOULDER_2_UP, RightShoulder2Up);

            AddActionCallback(InputEnum.RAW.ACTION_TOP_ROW_1, TopRow1);
            AddActionCallback(InputEnum.RAW.ACTION_TOP_ROW_1_UP, TopRow1Up);

            AddActionCallback(InputEnum.RAW.ACTION_TOP_ROW_2, TopRow2);
            AddActionCallback(InputEnum.RAW.ACTION_TOP_ROW_2_UP, TopRow2Up);
        }

        public override IEnumerable<Type> GetDependencies()
        {
            // Returns null rather than an empty sequence. This interpreter subscribes to no other
            // interpreter, which is why the enable and disable methods below are empty.
            return null;
        }

        protected override void EnableDependencies() { }
        protected override void DisableDependencies() { }

        #region Private Methods
        /// <summary>
        /// OnSubmit fires before OnDownAction(SUBMIT). SubmitUp raises no OnSubmit counterpart, so
        /// a listener that needs both press and release has to use the ACTION events.
        /// </summary>
        private void Submit()
        {
            OnSubmit?.Invoke();
            TriggerOnDownAction(ACTION.SUBMIT);
        }

        private void SubmitUp()
        {
            TriggerOnUpAction(ACTION.SUBMIT);
        }

        /// <summary>
        /// Follows the same order as Submit: OnCancel first, then OnDownAction(CANCEL).
        /// </summary>
        private void Cancel()
        {
            OnCancel?.Invoke();
            TriggerOnDownAction(ACTION.CANCEL);
        }

        private void CancelUp()
        {
            TriggerOnUpAction(ACTION.CANCEL);
        }

        /// <summary>
        /// The shoulder and top-row handlers report only CONTROLLER_MAPPING values and raise no
        /// ACTION events.
        /// </summary>
        private void LeftShoulder1()
        {
            TriggerOnDown(CONTROLLER_MAPPING.LEFT_SHOULDER_1);
        }

        private void LeftShoulder1Up()
        {
            TriggerOnUp(CONTROLLER_MAPPING.LEFT_SHOULDER_1);
        }

        private void LeftShoulder2()
        {
            TriggerOnDown(CONTROLLER_MAPPING.LEFT_SHOULDER_2);
        }

        private void LeftShoulder2Up()
        {
            TriggerOnUp(CONTROLLER_MAPPING.LEFT_SHOULDER_2);
        }

        private void RightShoulder1()
        {
            TriggerOnDown(CONTROLLER_MAPPING.RIGHT_SHOULDER_1);
        }

        private void RightShoulder1Up()
        {
            TriggerOnUp(CONTROLLER_MAPPING.RIGHT_SHOULDER_1);
        }

        private void RightShoulder2()
        {
            TriggerOnDown(CONTROLLER_MAPPING.RIGHT_SHOULDER_2);
        }

        private void RightShoulder2Up()
        {
            TriggerOnUp(CONTROLLER_MAPPING.RIGHT_SHOULDER_2);
        }

        private void TopRow1()
        {
            TriggerOnDown(CONTROLLER_MAPPING.ACTION_TOP_ROW_1);
        }

        private void TopRow1Up()
        {
            TriggerOnUp(CONTROLLER_MAPPING.ACTION_TOP_ROW_1);
        }

        private void TopRow2()
        {
            TriggerOnDown(CONTROLLER_MAPPING.ACTION_TOP_ROW_2);
        }

        private void TopRow2Up()
        {
            TriggerOnUp(CONTROLLER_MAPPING.ACTION_TOP_ROW_2);
        }

        /// <summary>
        /// These four helpers are the only code that raises OnDown, OnUp, OnDownAction and
        /// OnUpAction. The null-conditional invoke turns an event with no subscribers into a no-op.
        /// </summary>
        private void TriggerOnDown(CONTROLLER_MAPPING mapping)
        {
            OnDown?.Invoke(mapping);
        }

        private void TriggerOnUp(CONTROLLER_MAPPING mapping)
        {
            OnUp?.Invoke(mapping);
        }

        private void TriggerOnDownAction(ACTION action)
        {
            OnDownAction?.Invoke(action);
        }

        private void TriggerOnUpAction(ACTION action)
        {
            OnUpAction?.Invoke(action);
        }

        /// <summary>
        /// Stores x without raising an event, so the new x is reported only when the vertical
        /// callback next runs. Example: horizontal 0.5 followed by vertical -1 raises
        /// OnLeftStickAxis((0.5, -1)). If vertical runs first, the event carries the previous x.
        /// </summary>
        private void LeftStickHorizontal(float axis)
        {
            leftStickAxis.x = axis;
        }

        /// <summary>
        /// Vector2 is a struct, so listeners receive a copy and cannot change the stored axis.
        /// </summary>
        private void LeftStickVertical(float axis)
        {
            leftStickAxis.y = axis;
            OnLeftStickAxis?.Invoke(leftStickAxis);
        }

        /// <summary>
        /// Same split as the left stick: x is stored silently and reported with the next vertical
        /// update.
        /// </summary>
        private void RightStickHorizontal(float axis)
        {
            rightStickAxis.x = axis;
        }

        private void RightStickVertical(float axis)
        {
            rightStickAxis.y = axis;
            OnRightStickAxis?.Invoke(rightStickAxis);
        }
        #endregion
    }
}
