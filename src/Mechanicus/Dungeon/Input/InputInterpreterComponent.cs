/*
 * Turns pointer or gamepad input into hover and selection events for scene objects of type T.
 * Cursor moves and gamepad virtual-position updates go through HoverObject, which queries hits and
 * raises OnHovered only when the front hit changes. A left-click release or a gamepad submit goes
 * through SelectObject, which raises OnSelected with the front hit. GetObjectsHit chooses the
 * mouse or gamepad query from the current controller type, then drops hits that are outside the
 * optional constraint set.
 */
using ZenveVik.Inputs;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Dungeon.Input
{
    public abstract class InputInterpreterComponent<T> : InputInterpreter, IInputInterpreterHoverable where T : class
    {
        #region Public Events
        public event Action<T> OnHovered;
        public event Action<T> OnSelected;
        #endregion

        #region Private Attributes
        private Vector2 cursorScreenPos;
        /// <summary>
        /// Every query reuses this list, and GetObjectsHit clears it before filling it. Its
        /// contents therefore hold only until the next hover, select or TriggerOnHover call. Index
        /// 0 is taken as the object under the pointer.
        /// </summary>
        private List<T> cachedHitObjects = new List<T>();

        /// <summary>
        /// Holds the last object that HoverObject reported, or null when nothing is hovered. It is
        /// compared with the new front hit to suppress repeated events.
        /// </summary>
        private T HoveredObject { get; set; }
        /// <summary>
        /// Null lets every hit pass. A non-null set keeps only its members, so an empty set filters
        /// out every hit.
        /// </summary>
        private HashSet<T> constraints;

        /// <summary>
        /// ~0 sets every bit, so by default no layer is excluded from the hit queries.
        /// </summary>
        private LayerMask layerMask = ~0;
        #endregion

        public override void CleanEvents()
        {
            OnHovered = null;
            OnSelected = null;
        }

        protected override void SetupBindings() { }

        public override IEnumerable<Type> GetDependencies()
        {
            yield return typeof(InputInterpreterMouse);
        }

        protected override void EnableDependencies()
        {
            context.Get<InputInterpreterMouse>().OnCursorMoving += OnCursorMoving;
            context.Get<InputInterpreterMouse>().OnLeftClickUpAsButton += OnLeftClickUpAsButton;
            context.Get<InputInterpreterGamepadCamera>().OnVirtualPositionUpdate += OnGamepadVirtualPositionUpdate;
            context.Get<InputInterpreterGamepad>().OnSubmit += OnGamepadSubmit;
        }

        protected override void DisableDependencies()
        {
            context.Get<InputInterpreterMouse>().OnCursorMoving -= OnCursorMoving;
            context.Get<InputInterpreterMouse>().OnLeftClickUpAsButton -= OnLeftClickUpAsButton;
            context.Get<InputInterpreterGamepadCamera>().OnVirtualPositionUpdate -= OnGamepadVirtualPositionUpdate;
            context.Get<InputInterpreterGamepad>().OnSubmit -= OnGamepadSubmit;
        }

        public void SetConstraints([JetBrains.Annotations.CanBeNull] HashSet<T> constraints = null)
        {
            this.constraints = constraints;
        }

        public void SetLayerMask(int layerMask = ~0)
        {
            this.layerMask = layerMask;
        }

        /// <summary>
        /// Queries on its own and raises OnHovered whether or not the front hit changed, passing
        /// null when nothing is hit.
        /// </summary>
        void IInputInterpreterHoverable.TriggerOnHover(Vector2? screenPosition)
        {
            if (screenPosition == null)
            {
                context.Get<InputInterpreterMouse>().TriggerOnCursorMoving();
            }
            else
            {
                // Refreshes the stored cursor position from the mouse interpreter and runs the
                // change-only hover check before the unconditional raise below.
                cursorScreenPos = context.Get<InputInterpreterMouse>().GetCursorPosition();
                UpdateCursorPosition();
            }
            GetObjectsHit(ref cachedHitObjects);
            if (cachedHitObjects.Count == 0)
            {
                OnHovered?.Invoke(null);
            }
            else
            {
                OnHovered?.Invoke(cachedHitObjects[0]);
            }
        }

        #region Private Methods
        private void OnCursorMoving(Vector2 cursorScreen)
        {
            cursorScreenPos = cursorScreen;
            UpdateCursorPosition();
        }

        private void OnLeftClickUpAsButton()
        {
            SelectObject();
        }

        private void OnGamepadSubmit()
        {
            SelectObject();
        }

        private void OnGamepadVirtualPositionUpdate(Vector3 position)
        {
            HoverObject();
        }

        private void GetObjectsHit(ref List<T> objs)
        {
            objs.Clear();

            // In gamepad mode the query uses the virtual position and ignores cursorScreenPos.
            // Otherwise it casts from the main camera at the last stored cursor position.
            if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                ScreenUtils.GetObjectsHitGamepad(InputInterpreterGamepadCamera.GetVirtualPosition(), true, ref objs, layerMask);
            }
            else
            {
                ScreenUtils.GetObjectsHit(Camera.main, cursorScreenPos, true, ref objs, layerMask);
            }

            if (constraints != null)
            {
                // Walking backwards keeps the unvisited indices valid while RemoveAt shifts later
                // items down. The order of the surviving hits is kept.
                for (int i = objs.Count - 1; i >= 0; i--)
                {
                    if (!constraints.Contains(objs[i]))
                    {
                        objs.RemoveAt(i);
                    }
                }
            }
        }

        private void UpdateCursorPosition()
        {
            HoverObject();
        }

        private void HoverObject()
        {
            GetObjectsHit(ref cachedHitObjects);
            // With T constrained to class, == compares references. Example: hits [A, B] with A
            // already hovered returns without an event, while hits [B] sets B and raises
            // OnHovered(B).
            if (cachedHitObjects.Count > 0 && cachedHitObjects[0] == HoveredObject)
            {
                return;
            }
            // Nothing hit and nothing hovered also counts as no change. If A was hovered and
            // nothing is hit, the code below clears it and raises OnHovered(null).
            if (HoveredObject == null && cachedHitObjects.Count == 0)
            {
                return;
            }

            if (cachedHitObjects.Count == 0)
            {
                HoveredObject = null;
            }
            else
            {
                HoveredObject = cachedHitObjects[0];
            }

            OnHovered?.Invoke(HoveredObject);
        }

        private void SelectObject()
        {
            // Queries again instead of reading HoveredObject, so a click selects what is under the
            // pointer now. An empty result raises no event.
            GetObjectsHit(ref cachedHitObjects);
            if (cachedHitObjects.Count == 0)
            {
                return;
            }
            OnSelected?.Invoke(cachedHitObjects[0]);
        }
        #endregion
    }
}
