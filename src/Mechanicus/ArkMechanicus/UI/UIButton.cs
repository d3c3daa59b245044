/*
 * Keeps a visual state for a Unity Button and passes each accepted change to the subclass's
 * RefreshState for drawing. Pointer enter, exit, down, up and click, as well as Select, UnSelect
 * and Enable, all go through SetState. SetState drops any change while the Button is not
 * interactable or while IsSelected is true. Awake runs UnSelect and then Enable, so a fresh
 * instance starts interactable and drawn as NORMAL, and OnDisable clears the selection.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    [RequireComponent(typeof(Button))]
    public abstract class UIButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        /// <summary>
        /// The last state that SetState accepted. Only SetState writes it, and the inspector shows
        /// it read-only.
        /// </summary>
        [ShowInInspector] [ReadOnly] private STATE state = STATE.NORMAL;
        [ShowInInspector] [ReadOnly] public bool IsSelected { get; private set; }

        private Button button;

        /// <summary>
        /// Fetches the Button lazily on first use; RequireComponent guarantees the GameObject has
        /// one.
        /// </summary>
        public Button Button
        {
            get
            {
                if (button == null)
                {
                    button = GetComponent<Button>();
                }

                return button;
            }
            set { button = value; }
        }
        
        protected enum STATE
        {
            NORMAL,
            HIGHLIGHTED,
            PRESSED,
            SELECTED,
            DISABLED

        }

        private void Awake()
        {
            UnSelect();
            Enable(true);
        }

        private void OnEnable()
        {
            // Resets a hover highlight left over from before the disable, so a button that was
            // hovered when it went away does not come back highlighted.
            if (state == STATE.HIGHLIGHTED)
            {
                SetState(STATE.NORMAL);
            }
        }

        private void OnDisable()
        {
            UnSelect();
        }

        public void UnSelect()
        {
            IsSelected = false;
            SetState(STATE.NORMAL);
        }

        public void Select()
        {
            IsSelected = true;
            SetState(STATE.SELECTED);
        }

        public void Enable(bool value = true)
        {
            // Selection is cleared first because SetState ignores every change while IsSelected is
            // true.
            IsSelected = false;
            if (value)
            {
                // Interactable is set before SetState, because SetState would drop NORMAL if the
                // Button were still non-interactable from an earlier disable.
                Button.interactable = true;
                SetState(STATE.NORMAL);
            }
            else
            {
                // DISABLED is drawn before interactable is turned off, because SetState returns
                // early on a non-interactable Button. If the Button is already non-interactable,
                // DISABLED is not redrawn.
                SetState(STATE.DISABLED);
                Button.interactable = false;
            }
        }

        private void SetState(STATE state)
        {
            if (Button.interactable == false)
            {
                return;
            }

            // Enforce state on button is selected
            if (IsSelected)
            {
                return;
            }

            this.state = state;
            RefreshState(state);
        }
        
        public void OnPointerEnter(PointerEventData eventData)
        {
            SetState(STATE.HIGHLIGHTED);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            SetState(STATE.NORMAL);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            SetState(STATE.PRESSED);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            SetState(STATE.NORMAL);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            SetState(STATE.HIGHLIGHTED);
        }

        protected abstract void RefreshState(STATE state);
    }
}
