/*
 * Displays one canticle as a clickable card. Initialize stores the canticle, activates the card
 * and fills its icon, name and effect lines, plus the fluff text when that label exists. Clicking
 * the card passes the stored canticle to onClick if a handler is set.
 */
using ZenveVik.I2Localization;
using I2.Loc;
using JetBrains.Annotations;
using Mechanicus.Data.Canticles;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.UI
{
    [System.Serializable]
    // ------------------------------------------------------------------------- 
    public class UICanticleCard : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField]
        private TextMeshProUGUI canticleName;
        [SerializeField]
        private TextMeshProUGUI canticleEffect;
        [SerializeField]
        private TextMeshProUGUI canticleFluff;

        public RectTransform content;
        public Image imgIcon;
        public Image mask;

        private Canticle canticle;

        public Action<Canticle> onClick;

        public void Initialize([NotNull] Canticle canticle)
        {
            this.canticle = canticle;

            this.gameObject.SetActive(true);
            imgIcon.sprite = canticle.icon;
            canticleName.text = I2LocalizationManager.TranslateAndFormat(canticle.canticleName);
            canticleEffect.text = string.Empty;

            // Each description entry is translated and appended with a trailing newline, so the
            // effect text ends in a line break; an empty description leaves it empty.
            foreach (ILocalizable localizable in canticle.GetDescription())
            {
                canticleEffect.text += localizable.Translate() + "\n";
            }

            if (canticleFluff != null)
                canticleFluff.text = I2LocalizationManager.TranslateAndFormat(canticle.canticleFluff);
        }

        private void Awake()
        {
            // Gives this card its own copy of the mask material, so changes to it do not reach
            // other images sharing the original.
            mask.material = Instantiate(mask.material);
        }

        public void Show()
        {
            this.gameObject.SetActive(true);
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }

        public Canticle GetCanticle()
        {
            return canticle;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (onClick != null)
                onClick(canticle);
        }
    }
}
