/*
 * Displays an awakening percentage as a bar plus a percent label, then animates it rising one
 * point at a time. Populate stores the value in currentValue, and Fill counts up from that stored
 * value, so Populate should run first to set the start. Each Fill step plays a sound, tweens the
 * bar one point wider, then calls Populate with the next value.
 */
using DG.Tweening;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;
using ZenveVik.Interfaces.Triggers;


namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechEndMissionAwakeningGauge : MonoBehaviour, IInitializable
    {
        public TextMeshProUGUI txtCountdownSupFifty;
        public TextMeshProUGUI txtCountdownInfFifty;
        public Image gauge;

        private int currentValue = 0;

        private void Start()
        {
        }

        public void Populate(int value)
        {
            currentValue = value;

            this.txtCountdownInfFifty.text = value.ToString(CultureInfo.InvariantCulture) + "%";
            this.txtCountdownSupFifty.text = value.ToString(CultureInfo.InvariantCulture) + "%";

            // Exactly one of the two labels is visible: the first at 50 or below, the second above
            // 50.
            this.txtCountdownInfFifty.gameObject.SetActive(value <= 50);
            this.txtCountdownSupFifty.gameObject.SetActive(value > 50);

            // Width is linear up to 236 at 100, and height stays at 36. For example, 25 gives a
            // width of 59.
            this.gauge.rectTransform.sizeDelta = new Vector2(value * 0.01f * 236, 36);
        }

        /// <summary>
        /// value is the number of points to add, not a target. Starting from 40, Fill(3) ends at 43
        /// after three half-second steps.
        /// </summary>
        public IEnumerator Fill(int value)
        {
            for (int i = 1; i <= value; i++)
            {
                FmodExtensions.SafePlayOneShot(gameObject, "event:/UI/UI_MissionRewards/M_UI_MissionR_Awakening_Circle");
                yield return this.gauge.rectTransform.DOSizeDelta(new Vector2((currentValue + 1) * 0.01f * 236.0f, 36.0f), 0.5f).SetEase(Ease.OutSine).WaitForCompletion();
                this.Populate(currentValue + 1);
            }
        }

        public void Initialize()
        {
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
