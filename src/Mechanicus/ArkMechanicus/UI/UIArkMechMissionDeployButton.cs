/*
 * Gives the deploy button the same four-state look as the mission entry buttons. Pointer handlers
 * switch the background sprite and label colour between normal, highlighted, pressed and selected.
 * IsSelected pins the selected look, and UIArkMechanicus.IsLocked turns every handler into a
 * no-op. Unlike the mission entry, a click only re-highlights the button and raises no event, and
 * the label is a TextMeshPro text that may be left unassigned.
 */
using Mechanicus.Data;
using Mechanicus.Data.Missions;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    [RequireComponent(typeof(Button))]
    public class UIArkMechMissionDeployButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        public bool IsSelected { get; private set; }
        /// <summary>
        /// Mission is neither read nor written inside this class; it is only held for whoever
        /// drives the button.
        /// </summary>
        public Mission Mission { get; set; }

        public Image imgBG;
        public TextMeshProUGUI txtLabel;

        public Sprite sprBGNormal, sprBGHighlighted, sprBGDisabled;

        private void Awake()
        {
            // With IsSelected just cleared, the guard passes and the button starts with the normal
            // sprite and white label.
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
            // Must be cleared before SetStateNormal, whose IsSelected guard would otherwise leave
            // the highlighted look in place.
            IsSelected = false;

            SetStateNormal();
        }

        public void Select()
        {
            IsSelected = true;

            SetStateSelected();
        }

        private void SetStateNormal()
        {
            if (IsSelected) return;
            imgBG.sprite = sprBGNormal;
            // The label is optional: each state null-checks it, so a button with only a background
            // still changes sprite.
            if (txtLabel != null) txtLabel.color = Color.white;
        }

        private void SetStateHighlighted()
        {
            if (IsSelected) return;
            imgBG.sprite = sprBGHighlighted;
            if (txtLabel != null) txtLabel.color = new Color(6f / 255f, 34f / 255f, 28f / 255f);
        }

        private void SetStatePressed()
        {
            if (IsSelected) return;
            imgBG.sprite = sprBGHighlighted;
            // The (1, 1, 1, 0.25) factor leaves the RGB unchanged and cuts alpha from 1 to 0.25
            // while the pointer is held down.
            if (txtLabel != null) txtLabel.color = new Color(6f / 255f, 34f / 255f, 28f / 255f) * new Vector4(1f, 1f, 1f, 0.25f);
        }

        private void SetStateSelected()
        {
            imgBG.sprite = sprBGHighlighted;
            if (txtLabel != null) txtLabel.color = new Color(6f / 255f, 34f / 255f, 28f / 255f);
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
            // Leaves the button highlighted after a click, since the pointer is still over it.
            // Nothing is sent to other code from here.
            SetStateHighlighted();
        }
    }
}
