/*
 * Shows a dungeon awake gauge's fill and alarm level on the end-of-mission screen, and can animate
 * it draining. Populate sets the current state. Unfill, run as a coroutine, empties the bar once
 * per alarm level and counts the level text down.
 */
using System.Collections;
using DG.Tweening;
using Mechanicus.Dungeon.Data.Level;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechEndMissionActivityGauge : MonoBehaviour
    {
        public Image gaugeImage;
        public TextMeshProUGUI awakeLevel;

        public void Populate(DungeonAwakeGauge awakeGauge)
        {
            this.gaugeImage.fillAmount = awakeGauge.GetNormalizedAwakeValue();
            this.awakeLevel.text = ((int) awakeGauge.GetCurrentAlarmLevel()).ToString();
        }

        public IEnumerator Unfill(DungeonAwakeGauge awakeGauge)
        {
            for (int level = 1; level <= (int) awakeGauge.GetCurrentAlarmLevel(); level++)
            {
                // Each pass after the first refills the bar, so it can drain again. At alarm level
                // 3, the bar drains three times and the text reads 2, then 1, then 0.
                if (level > 1)
                {
                    this.gaugeImage.fillAmount = 1.0f;
                }
                yield return gaugeImage.DOFillAmount(0.0f, 0.5f).SetEase(Ease.InOutSine).WaitForCompletion();
                this.awakeLevel.text = ((int) awakeGauge.GetCurrentAlarmLevel() - level).ToString();
            }
        }
    }
}
