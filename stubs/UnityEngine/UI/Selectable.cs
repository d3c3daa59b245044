// Stand-in for the engine's Selectable and Navigation (UnityEngine.UI): the base of the interactive UI controls, with the
// list of enabled selectables, the interactable flag, selection through the EventSystem and the pointer/selection state.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public struct Navigation
    {
        /// <summary>
        /// Only three of the engine's navigation modes exist here; the engine's Mode also has
        /// Horizontal (1) and Vertical (2), so those values cannot be set on this stub.
        /// </summary>
        public enum Mode
        {
            None = 0,
            Automatic = 3,
            Explicit = 4
        }

        public Mode mode { get; set; }
        public Selectable selectOnUp { get; set; }
        public Selectable selectOnDown { get; set; }
        public Selectable selectOnLeft { get; set; }
        public Selectable selectOnRight { get; set; }
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        protected enum SelectionState
        {
            Normal,
            Highlighted,
            Pressed,
            Selected,
            Disabled
        }

        static readonly List<Selectable> enabledSelectables = new List<Selectable>();

        [SerializeField] Navigation m_Navigation = new Navigation { mode = Navigation.Mode.Automatic };
        [SerializeField] bool m_Interactable = true;

        bool isPointerInside;
        bool isPointerDown;
        bool hasSelection;

        // The selectables that are enabled on active objects, in the order they were enabled.
        public static List<Selectable> allSelectables
        {
            get { return enabledSelectables; }
        }

        public Navigation navigation
        {
            get { return m_Navigation; }
            set { m_Navigation = value; }
        }

        // Switching it off drops the selection from this object, as the engine does.
        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value)
                    return;
                m_Interactable = value;
                if (!value && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
                    EventSystem.current.SetSelectedGameObject(null);
                EvaluateAndTransition(false);
            }
        }

        /// <summary>
        /// This stub answers only the control's own flag, whereas the engine also returns false
        /// when a parent CanvasGroup blocks interaction.
        /// </summary>
        public virtual bool IsInteractable()
        {
            return m_Interactable;
        }

        protected SelectionState currentSelectionState
        {
            get
            {
                if (!IsInteractable())
                    return SelectionState.Disabled;
                if (isPointerDown)
                    return SelectionState.Pressed;
                if (hasSelection)
                    return SelectionState.Selected;
                if (isPointerInside)
                    return SelectionState.Highlighted;
                return SelectionState.Normal;
            }
        }

        // Where the engine tints or swaps the target graphic; the stand-in draws nothing.
        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
        }

        void EvaluateAndTransition(bool instant)
        {
            if (IsActive())
                DoStateTransition(currentSelectionState, instant);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!enabledSelectables.Contains(this))
                enabledSelectables.Add(this);
            if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
                hasSelection = true;
            isPointerDown = false;
            DoStateTransition(currentSelectionState, true);
        }

        protected override void OnDisable()
        {
            enabledSelectables.Remove(this);
            isPointerInside = false;
            isPointerDown = false;
            hasSelection = false;
            DoStateTransition(currentSelectionState, true);
            base.OnDisable();
        }

        public virtual void Select()
        {
            if (EventSystem.current == null || EventSystem.current.alreadySelecting)
                return;
            EventSystem.current.SetSelectedGameObject(gameObject);
        }

        // A left press selects the control (when it can be navigated to) and holds it pressed until released.
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            if (IsInteractable() && navigation.mode != Navigation.Mode.None && EventSystem.current != null)
                EventSystem.current.SetSelectedGameObject(gameObject, eventData);
            isPointerDown = true;
            EvaluateAndTransition(false);
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            isPointerDown = false;
            EvaluateAndTransition(false);
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            isPointerInside = true;
            EvaluateAndTransition(false);
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            isPointerInside = false;
            EvaluateAndTransition(false);
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
            hasSelection = true;
            EvaluateAndTransition(false);
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
            hasSelection = false;
            EvaluateAndTransition(false);
        }
    }
}
