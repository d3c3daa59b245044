/*
 * Drives the look of a back button and raises a static event when it is clicked. Pointer enter,
 * down, up and exit swap the background sprite and icon tint through three state setters, and a
 * click resets the normal look before firing OnArkMechBackButtonPressed. Every pointer handler
 * does nothing while UIArkMechanicus.IsLocked is set. Every state setter returns early while
 * IsSelected is true, so a selected button keeps its look until UnSelect clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Mechanicus.ArkMechanicus.UI {
    [RequireComponent(typeof(Button))]
    public class UIArkMechBackButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler {

        public Image imgBG;
        public Image imgIcon;

        public Sprite sprBGNormal;
        public Sprite sprBGHighlighted;
        public Sprite sprBGDisabled;

        /// <summary>
        /// Static, so one subscription hears presses from any instance of the button.
        /// </summary>
        public static event System.Action OnArkMechBackButtonPressed;

        public bool IsSelected {
            get; private set;
        }

        private void Awake() {
            IsSelected = false;
            SetStateNormal();
        }

        public void UnSelect() {
            // The flag has to be cleared first, because SetStateNormal returns early while
            // IsSelected is true.
            IsSelected = false;
            SetStateNormal();
        }

        private void SetStateNormal() {
            if (IsSelected) {
                return;
            }
            imgBG.sprite = sprBGNormal;
            imgIcon.color = Color.white;
        }

        private void SetStateHighlighted() {
            if (IsSelected) {
                return;
            }
            imgBG.sprite = sprBGHighlighted;
            imgIcon.color = new Color(0.023529412f, 0.13333334f, 0.10980392f);
        }

        private void SetStatePressed() {
            if (IsSelected) {
                return;
            }
            imgBG.sprite = sprBGHighlighted;
            // The Vector4 is multiplied component by component with the highlight tint, so RGB
            // stays the same and alpha becomes 1 × 0.25. The pressed icon is the hover tint at
            // quarter opacity.
            imgIcon.color = new Color(0.023529412f, 0.13333334f, 0.10980392f) * new Vector4(1f, 1f, 1f, 0.25f);
        }

        public void OnPointerEnter(PointerEventData eventData) {
            if (UIArkMechanicus.IsLocked) { return; }
            SetStateHighlighted();
        }

        public void OnPointerExit(PointerEventData eventData) {
            if (UIArkMechanicus.IsLocked) { return; }
            SetStateNormal();
        }

        public void OnPointerDown(PointerEventData eventData) {
            if (UIArkMechanicus.IsLocked) { return; }
            SetStatePressed();
        }

        public void OnPointerUp(PointerEventData eventData) {
            if (UIArkMechanicus.IsLocked) { return; }
            SetStateNormal();
        }

        public void OnPointerClick(PointerEventData eventData) {
            if (UIArkMechanicus.IsLocked) { return; }
            // The look is reset first, and the event then fires synchronously within the same
            // click.
            SetStateNormal();
            DispatchArkMechBackButtonPressed();
        }
        
        public void DispatchArkMechBackButtonPressed() {
            // When nobody is subscribed the dispatch is skipped, because invoking a null event
            // would throw.
            if (OnArkMechBackButtonPressed != null) {
                OnArkMechBackButtonPressed();
            }
        }
    }
}
