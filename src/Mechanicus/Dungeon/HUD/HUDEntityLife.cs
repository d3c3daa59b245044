/*
 * Keeps a unit's life bar in step with the values pushed into it. SetHealth writes the
 * "current/max" text and the gauge fill, and the two armour setters clamp their value and share
 * SetArmor to write the count and show or hide its block. Reveal and Hide switch the whole bar on
 * or off and force its canvas alpha.
 */
using System.Globalization;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.Dungeon.HUD
{
    /// <summary>
    /// Life bar of a unit: health as a gauge with its numbers, and the physical and energetic
    /// armour points, each block hidden while the unit has none. It stays hidden until Reveal.
    /// </summary>
    public class HUDEntityLife : MonoBehaviour
    {
        [SerializeField]
        private CanvasGroup canvasGroup;
        [SerializeField]
        private Image imgHealth;
        [SerializeField]
        private TextMeshProUGUI txtHealth;
        [SerializeField]
        private GameObject armorPhysicalContainer;
        [SerializeField]
        private TextMeshProUGUI txtArmorPhysical;
        [SerializeField]
        private GameObject armorEnergeticContainer;
        [SerializeField]
        private TextMeshProUGUI txtArmorEnergetic;
        [SerializeField]
        private float animationDuration = 0.3f;

        private int health;
        private int healthMax;
        private int armorPhysical;
        private int armorEnergetic;

        public void Reveal()
        {
            gameObject.SetActive(true);
            if (canvasGroup != null)
            {
                // Stops any fade tween still running on the group, so it cannot move the alpha
                // away from the value set next.
                canvasGroup.DOKill();
                canvasGroup.alpha = 1f;
            }
        }

        public void Hide()
        {
            if (canvasGroup != null)
            {
                canvasGroup.DOKill();
                canvasGroup.alpha = 0f;
            }
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Health below zero shows as zero; a maximum of zero shows an empty gauge.
        /// </summary>
        public void SetHealth(int current, int max, bool animate = true)
        {
            health = Mathf.Max(0, current);
            healthMax = Mathf.Max(0, max);

            if (txtHealth != null)
            {
                txtHealth.text = health.ToString(CultureInfo.InvariantCulture) + "/" + healthMax.ToString(CultureInfo.InvariantCulture);
            }

            if (imgHealth != null)
            {
                // Health may exceed the maximum, so the ratio is clamped: 30 of 40 fills 0.75,
                // while 50 of 40 fills 1.
                float ratio = healthMax > 0 ? Mathf.Clamp01((float)health / healthMax) : 0f;
                // Kills the previous fill tween so an older tween cannot finish after this call
                // and overwrite the new fill.
                imgHealth.DOKill();
                // A bar that is not active in the hierarchy snaps to the ratio instead of
                // tweening, so it already shows the right fill once Reveal activates it.
                if (animate && gameObject.activeInHierarchy)
                {
                    imgHealth.DOFillAmount(ratio, animationDuration);
                }
                else
                {
                    imgHealth.fillAmount = ratio;
                }
            }
        }

        public void SetArmorPhysical(int value)
        {
            armorPhysical = Mathf.Max(0, value);
            SetArmor(armorPhysicalContainer, txtArmorPhysical, armorPhysical);
        }

        public void SetArmorEnergetic(int value)
        {
            armorEnergetic = Mathf.Max(0, value);
            SetArmor(armorEnergeticContainer, txtArmorEnergetic, armorEnergetic);
        }

        private static void SetArmor(GameObject container, TextMeshProUGUI text, int value)
        {
            if (container != null)
            {
                // A value of zero hides the block, but the text is still written so it reads
                // correctly when the block shows again.
                container.SetActive(value > 0);
            }
            if (text != null)
            {
                text.text = value.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
