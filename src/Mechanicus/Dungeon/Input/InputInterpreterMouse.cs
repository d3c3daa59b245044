/*
 * Turns raw mouse axis and left-button input into cursor events. The position callbacks fill a
 * shared screen position. The Y callback then detects movement and raises a hover or a drag event,
 * depending on whether the button is held. On release, the distance from the recorded press point
 * decides whether the release counts as a click or as the end of a drag.
 */
using System;
using ZenveVik.Inputs;
using UnityEngine;

namespace Mechanicus.Dungeon.Input
{
    public class InputInterpreterMouse : InputInterpreter
    {
        public event Action<Vector2> OnCursorMoving;

        public event Action OnCursorDownMoving;

        public event Action OnLeftClickDownOnScreen;

        public event Action OnLeftClickUpOnScreen;

        public event Action OnLeftClickUpAsButton;

        /// <summary>
        /// Set between a left press and its release; it decides whether movement raises
        /// OnCursorDownMoving or OnCursorMoving.
        /// </summary>
        bool isDown;

        /// <summary>
        /// Cursor position captured at the last left press, used as the origin of the
        /// click-distance test on release.
        /// </summary>
        Vector2 cursorScreenPosClick;

        Vector2 cursorScreenPos;

        /// <summary>
        /// Last position that produced a movement event, so an unchanged position raises nothing.
        /// </summary>
        Vector2 oldCursorScreenPos;

        public override void CleanEvents()
        {
            OnCursorMoving = null;
            OnCursorDownMoving = null;
            OnLeftClickDownOnScreen = null;
            OnLeftClickUpOnScreen = null;
            OnLeftClickUpAsButton = null;
        }

        /// <summary>
        /// Clears only the held-button flag; the stored positions are kept.
        /// </summary>
        protected override void Reset()
        {
            this.isDown = false;
        }

        protected override void SetupBindings()
        {
            this.AddRangeCallback(InputEnum.RAW.MOUSE_POSITION_X, CursorScreenPositionX);
            this.AddRangeCallback(InputEnum.RAW.MOUSE_POSITION_Y, CursorScreenPositionY);
            this.AddActionCallback(InputEnum.RAW.LEFT_CLICK_DOWN, LeftClickDown);
            this.AddActionCallback(InputEnum.RAW.LEFT_CLICK_UP, LeftClickUp);
        }

        public override System.Collections.Generic.IEnumerable<Type> GetDependencies()
        {
            return null;
        }

        protected override void EnableDependencies()
        {
        }

        protected override void DisableDependencies()
        {
        }

        public Vector2 GetCursorPosition()
        {
            return this.cursorScreenPos;
        }

        public void TriggerOnCursorMoving()
        {
            if (this.OnCursorMoving != null)
            {
                this.OnCursorMoving(cursorScreenPos);
            }
        }

        void CursorScreenPositionX(float cursorScreenX)
        {
            this.cursorScreenPos.x = cursorScreenX;
        }

        /// <summary>
        /// Movement is checked only here, so X must be written before Y for a combined move to be
        /// seen at once; a change only in X is reported at the next Y callback.
        /// </summary>
        void CursorScreenPositionY(float cursorScreenY)
        {
            this.cursorScreenPos.y = cursorScreenY;

            if (this.cursorScreenPos == this.oldCursorScreenPos)
            {
                return;
            }

            this.oldCursorScreenPos = cursorScreenPos;
            if (this.isDown)
            {
                if (this.OnCursorDownMoving != null)
                {
                    this.OnCursorDownMoving();
                }
            }
            else
            {
                TriggerOnCursorMoving();
            }
        }

        void LeftClickDown()
        {
            this.isDown = true;
            this.cursorScreenPosClick = this.cursorScreenPos;
            if (this.OnLeftClickDownOnScreen != null)
            {
                OnLeftClickDownOnScreen();
            }
        }

        void LeftClickUp()
        {
            this.isDown = false;
            // Releases closer than 5 units to the press point count as a button click: a press at
            // (100,100) and release at (103,103) gives about 4.24 and raises
            // OnLeftClickUpAsButton, while (103,104) gives exactly 5 and raises
            // OnLeftClickUpOnScreen.
            if (Vector2.Distance(this.cursorScreenPosClick, this.cursorScreenPos) < 5.0f)
            {
                if (this.OnLeftClickUpAsButton != null)
                {
                    OnLeftClickUpAsButton();
                }
            }
            else
            {
                if (this.OnLeftClickUpOnScreen != null)
                {
                    OnLeftClickUpOnScreen();
                }
            }
        }
    }
}
