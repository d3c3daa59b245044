/*
 * Select and UnSelect only change the look and are driven by UIArkMechNav. A click goes through
 * DispatchArkMechNavButtonPressed, which selects this button, raises the static event so the bar
 * unselects the others, and then asks UIArkMechanicus to show the window unless it is already
 * current. Hovering only changes the look and plays a sound. Every pointer event is ignored while
 * the hub is locked.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// Hub navigation button for one window. A click raises the static OnArkMechNavButtonPressed
    /// event and switches the hub to the window, with the glitch transition. While selected, the
    /// button keeps its highlighted look.
    /// </summary>
    public class UIArkMechNavButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        /// <summary>
        /// Object holding the IArkMechWindow this button opens.
        /// </summary>
        [SerializeField]
        private GameObject window;

        public Image imgBG;
        public Image imgIcon;

        public Sprite sprBGNormal;
        public Sprite sprBGHighlighted;
        public Sprite sprBGSelected;

        public static event Action<UIArkMechNavButton> OnArkMechNavButtonPressed;

        public bool IsSelected
        {
            get; private set;
        }

        public IArkMechWindow Window
        {
            // Looked up on each access; null when no object is set or it has no IArkMechWindow,
            // and a click then only selects the button.
            get { return window != null ? window.GetComponent<IArkMechWindow>() : null; }
        }

        private void Awake()
        {
            // Starts with the look matching the current selection state, unhovered.
            RefreshLook(false);
        }

        public void Select()
        {
            IsSelected = true;
            RefreshLook(false);
        }

        public void UnSelect()
        {
            IsSelected = false;
            RefreshLook(false);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (UIArkMechanicus.IsLocked) { return; }
            RefreshLook(true);
            gameObject.SafePlayOneShot("event:/UI/M_UI_sfx_ArkMechanicus_MenuRollover");
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (UIArkMechanicus.IsLocked) { return; }
            // Leaving the button restores the look of its selection state.
            RefreshLook(false);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (UIArkMechanicus.IsLocked) { return; }
            DispatchArkMechNavButtonPressed();
        }

        /// <summary>
        /// Opening the window that is already shown does nothing but raise the event again.
        /// </summary>
        public void DispatchArkMechNavButtonPressed()
        {
            IsSelected = true;
            RefreshLook(false);

            if (OnArkMechNavButtonPressed != null)
            {
                // Raised before the switch, so listeners still see the old window as current.
                OnArkMechNavButtonPressed(this);
            }

            IArkMechWindow target = Window;
            if (target != null && target != UIArkMechanicus.currentWindow)
            {
                UIArkMechanicus.DisplaySectorUI(target, true);
            }
        }

        private void RefreshLook(bool hovered)
        {
            if (imgBG == null)
            {
                return;
            }

            if (IsSelected)
            {
                // Without a selected sprite, selection reuses the highlighted one.
                imgBG.sprite = sprBGSelected != null ? sprBGSelected : sprBGHighlighted;
            }
            else
            {
                imgBG.sprite = hovered ? sprBGHighlighted : sprBGNormal;
            }

            if (imgIcon != null)
            {
                // The icon is dark-tinted while selected or hovered and white otherwise.
                imgIcon.color = IsSelected || hovered ? new Color(0.023529412f, 0.13333334f, 0.10980392f) : Color.white;
            }
        }
    }
}
