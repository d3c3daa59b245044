/*
 * Select stores the canticle, redraws icon, name and empty marker, then calls onChange, so the
 * owning window also hears of an empty slot made by a right click through Select(null). The
 * callbacks are public fields that the window assigns; each is skipped when unset. Clicks are
 * ignored while the hub is locked, but hover callbacks still pass through.
 */
using System;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils.I2Localization;
using Mechanicus.ArkMechanicus.Libraries;
using Mechanicus.Data.Canticles;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    /// <summary>
    /// One canticle slot of the deployment window. It shows the chosen canticle, or the unknown
    /// icon while empty; clicking and hovering are passed to the window through the callbacks, and
    /// onChange runs each time a canticle is set.
    /// </summary>
    public class UIArkMechDeployCanticle : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField]
        private Image imgIcon;
        [SerializeField]
        private TextMeshProUGUI txtName;
        [SerializeField]
        private GameObject emptyContainer;

        public Action<UIArkMechDeployCanticle> onClick;
        public Action<UIArkMechDeployCanticle> onRollover;
        public Action<UIArkMechDeployCanticle> onRollout;
        public Action onChange;

        /// <summary>
        /// Null means the slot is empty.
        /// </summary>
        private Canticle canticle;

        public Canticle Canticle
        {
            get { return canticle; }
        }

        /// <summary>
        /// A null canticle empties the slot.
        /// </summary>
        public void Select(Canticle canticle)
        {
            this.canticle = canticle;
            Refresh();

            // Runs even when the same canticle is set again.
            if (onChange != null)
            {
                onChange();
            }
        }

        private void Refresh()
        {
            if (emptyContainer != null)
            {
                // The empty marker shows only while no canticle is set.
                emptyContainer.SetActive(canticle == null);
            }

            if (imgIcon != null)
            {
                if (canticle != null)
                {
                    imgIcon.sprite = canticle.icon;
                }
                else
                {
                    // Empty slots fall back to the unknown sprite from UILibrary; with no library
                    // the icon is left without a sprite.
                    UILibrary library = AssetLibrary.Get<UILibrary>();
                    imgIcon.sprite = library != null ? library.sprCanticleUnknow : null;
                }
            }

            if (txtName != null)
            {
                // Translated through I2; the name is cleared for an empty slot.
                txtName.text = canticle != null ? I2LocalizationManager.TranslateAndFormat(canticle.canticleName) : string.Empty;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // The lock stops left and right clicks alike; the hover handlers below do not check
            // it.
            if (UIArkMechanicus.IsLocked)
            {
                return;
            }

            // A right click empties the slot instead of opening the selection.
            if (eventData != null && eventData.button == PointerEventData.InputButton.Right)
            {
                // A right click on an empty slot does nothing: no sound and no onClick.
                if (canticle != null)
                {
                    Select(null);
                }
                return;
            }

            // The sound plays for any button other than right, even when onClick is unset.
            gameObject.SafePlayOneShot("event:/UI/M_UI_sfx_ArkMechanicus_MenuRollover");
            if (onClick != null)
            {
                onClick(this);
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (onRollover != null)
            {
                onRollover(this);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (onRollout != null)
            {
                onRollout(this);
            }
        }
    }
}
