/*
 * Drives the look of one mission entry in a list. Pointer handlers swap the background sprite and
 * label colour among normal, highlighted, pressed and selected states, and a click raises a static
 * event that carries the button itself. While IsSelected is true, the hover and press states are
 * skipped, so the selected look holds. Every pointer handler does nothing while
 * UIArkMechanicus.IsLocked is set.
 */
using Mechanicus.Data;
using Mechanicus.Data.Missions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.ArkMechanicus.UI
{
    [RequireComponent(typeof(Button))]
    public class UIArkMechMissionButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        /// <summary>
        /// Static, so one subscriber hears clicks from every instance. The sender is passed so the
        /// listener can tell which mission was chosen and call Select or UnSelect on the buttons.
        /// </summary>
        public static event System.Action<UIArkMechMissionButton> OnArkMechMissionButtonClick;
        public bool IsSelected { get; private set; }
        public Mission Mission { get; set; }

        public Image imgBG;
        public Text txtLabel;

        public Sprite sprBGNormal, sprBGHighlighted, sprBGDisabled;

        private void Awake()
        {
            // IsSelected is cleared first so the guard in SetStateNormal lets the normal sprite
            // and white label be applied.
            IsSelected = false;

            SetStateNormal();
        }

        private void Start()
        {
        }

        private void Update()
        {
        }

        public void UnSelect()
        {
            // Must be cleared before SetStateNormal runs, because that method returns early while
            // the button is selected.
            IsSelected = false;

            SetStateNormal();
        }

        public void Select()
        {
            IsSelected = true;

            // SetStateSelected has no IsSelected guard, so it applies the highlighted sprite and
            // label colour even though IsSelected is now true.
            SetStateSelected();
        }

        public void SetMission(Mission mission)
        {
            Mission = mission;

            // The mission name is passed through the localization manager and the result is shown.
            // A null mission throws here, after Mission has already been assigned.
            txtLabel.text = I2LocalizationManager.TranslateAndFormat(mission.missionName);
        }

        private void SetStateNormal()
        {
            // Returning while selected keeps pointer exit and pointer up from reverting a selected
            // button to the normal look.
            if (IsSelected) return;
            imgBG.sprite = sprBGNormal;
            txtLabel.color = Color.white;
        }

        private void SetStateHighlighted()
        {
            if (IsSelected) return;
            imgBG.sprite = sprBGHighlighted;
            txtLabel.color = new Color(6f / 255f, 34f / 255f, 28f / 255f);
        }

        private void SetStatePressed()
        {
            if (IsSelected) return;
            imgBG.sprite = sprBGHighlighted;
            // Multiplying by (1, 1, 1, 0.25) keeps the RGB and scales alpha from 1 to 0.25, so the
            // label shows faintly while the pointer is held down.
            txtLabel.color = new Color(6f / 255f, 34f / 255f, 28f / 255f) * new Vector4(1f, 1f, 1f, 0.25f);
        }

        private void SetStateSelected()
        {
            imgBG.sprite = sprBGHighlighted;
            txtLabel.color = new Color(6f / 255f, 34f / 255f, 28f / 255f);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (UIArkMechanicus.IsLocked)
            {
                return;
            }
            SetStateHighlighted();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (UIArkMechanicus.IsLocked)
            {
                return;
            }
            SetStateNormal();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (UIArkMechanicus.IsLocked)
            {
                return;
            }
            SetStatePressed();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (UIArkMechanicus.IsLocked)
            {
                return;
            }
            SetStateNormal();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (UIArkMechanicus.IsLocked)
            {
                return;
            }
            // The highlighted look is applied before the event fires, so a listener that calls
            // Select or UnSelect in response decides the final state.
            SetStateHighlighted();
            DispatchArkMechBackButtonPressed();
        }

        public void DispatchArkMechBackButtonPressed()
        {
            if (OnArkMechMissionButtonClick != null) OnArkMechMissionButtonClick(this);
        }
    }
}
