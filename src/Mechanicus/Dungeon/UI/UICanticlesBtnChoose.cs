/*
 * Initialize stores the prayer and its place in the picker, fills the texts and clears the chosen
 * flag, so a button can be reused for another choice. The index numbers the key and also delays
 * Pop. Choose, reached by a left click, marks the button, asks the parent UICanticles to hide the
 * other buttons, then raises a static event shared by every button.
 */
using System;
using System.Globalization;
using ZenveVik.I2Localization;
using ZenveVik.Utils.I2Localization;
using DG.Tweening;
using Mechanicus.Data.Canticles;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Mechanicus.Dungeon.UI
{
    /// <summary>
    /// One prayer of the canticle picker. Pop makes it appear, later buttons a little after the
    /// earlier ones. Choosing it hides the other choices and raises OnCanticleChosen; a button is
    /// chosen once.
    /// </summary>
    public class UICanticlesBtnChoose : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// Being static, one subscription hears the choice from whichever button is picked.
        /// </summary>
        public static event Action<Canticle> OnCanticleChosen;

        [SerializeField]
        private Image imgIcon;
        [SerializeField]
        private TextMeshProUGUI txtName;
        [SerializeField]
        private TextMeshProUGUI txtDescription;
        [SerializeField]
        private TextMeshProUGUI txtKey;
        [SerializeField]
        private GameObject imgHighlight;
        [SerializeField]
        private float popDuration = 0.25f;
        [SerializeField]
        private float popDelayPerIndex = 0.1f;

        private Canticle canticle;
        private int index;
        /// <summary>
        /// Set by Choose and cleared only by Initialize. It blocks a second choice and the hover
        /// highlight.
        /// </summary>
        private bool chosen;

        public void Initialize(Canticle canticle, int index)
        {
            this.canticle = canticle;
            this.index = index;
            chosen = false;

            if (imgIcon != null)
            {
                imgIcon.sprite = canticle.icon;
            }
            if (txtName != null)
            {
                txtName.text = I2LocalizationManager.TranslateAndFormat(canticle.canticleName);
            }
            if (txtDescription != null)
            {
                string description = string.Empty;
                // Each description line is translated and joined with a newline, then the last
                // newline is trimmed. An empty description gives an empty text.
                foreach (ILocalizable localizable in canticle.GetDescription())
                {
                    description += localizable.Translate() + "\n";
                }
                txtDescription.text = description.TrimEnd('\n');
            }
            if (txtKey != null)
            {
                // Keys are numbered from 1 while the index starts at 0.
                txtKey.text = (index + 1).ToString(CultureInfo.InvariantCulture);
            }
            if (imgHighlight != null)
            {
                imgHighlight.SetActive(false);
            }
        }

        public void Pop()
        {
            gameObject.SetActive(true);
            // Stopping a running pop first lets a new Pop restart cleanly from scale zero.
            transform.DOKill();
            transform.localScale = Vector3.zero;
            // The delay grows with the index: with 0.1 per index, the third button (index 2)
            // starts after 0.2 s. OutBack overshoots past 1 before it settles.
            transform.DOScale(1f, popDuration).SetDelay(index * popDelayPerIndex).SetEase(Ease.OutBack);
        }

        public void Choose()
        {
            // A button that is already chosen, or was never initialized, does nothing.
            if (chosen || canticle == null)
            {
                return;
            }

            chosen = true;
            gameObject.SafePlayOneShot("event:/UI/M_UI_validation_Choix_Cantiques");

            // The other choices are hidden before the listeners of OnCanticleChosen run.
            UICanticles canticles = GetComponentInParent<UICanticles>();
            if (canticles != null)
            {
                canticles.HideOtherCanticles(this);
            }

            if (OnCanticleChosen != null)
            {
                OnCanticleChosen(canticle);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // A null eventData counts as a left click.
            if (eventData != null && eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }

            Choose();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Once chosen, hovering gives no highlight and no sound.
            if (chosen)
            {
                return;
            }

            if (imgHighlight != null)
            {
                imgHighlight.SetActive(true);
            }
            gameObject.SafePlayOneShot("event:/UI/M_UI_sfx_ArkMechanicus_MenuRollover");
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            // The highlight is cleared even on a chosen button.
            if (imgHighlight != null)
            {
                imgHighlight.SetActive(false);
            }
        }
    }
}
