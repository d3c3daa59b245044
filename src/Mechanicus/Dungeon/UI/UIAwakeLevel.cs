/*
 * Shows the dungeon awake gauge: a label with the current alarm level, a radial fill image tweened
 * to the normalized awake value, and one button for each active dungeon modifier. Show destroys
 * effects spawned during earlier showings, activates the object and calls Refresh, which runs
 * RefreshGauge and then RefreshEffects. RefreshGauge compares the awake value saved on its
 * previous call with the current one to choose the fill direction, and hands the animation to
 * FillTo. FillTo rotates a marker with the fill and spawns an effect for every 0.2 of fill gained.
 */
#region

using System.Collections.Generic;
using DG.Tweening;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace Mechanicus.Dungeon.UI
{
    public class UIAwakeLevel : MonoBehaviour, IUIElement
    {
        public List<UIBtnAwakeEffect> btnAwakeEffects;
        /// <summary>
        /// Awake value saved at the end of the last RefreshGauge; it starts at 0 and tells the next
        /// call whether the gauge rose or fell.
        /// </summary>
        private int valueBeforeChange;

        public TextMeshProUGUI labelAwakeLevel;
        public Image imgGauge;

        [SerializeField] private GameObject goRotator;
        [SerializeField] private GameObject goFXStart;
        [SerializeField] private GameObject prefabFXIncreased;
        [SerializeField] private GameObject goIncreasedContainer;

        public void Initialize()
        {
            labelAwakeLevel.text = string.Empty;

            Hide();
        }

        public void Show()
        {
            // Effects instantiated by FillTo stay under this container until the next Show, so
            // they are cleared here before the new refresh spawns more.
            foreach (Transform tr in goIncreasedContainer.transform)
            {
                Destroy(tr.gameObject);
            }

            gameObject.SetActive(true);
            Refresh();
        }

        public virtual void Refresh()
        {
            RefreshGauge();
            RefreshEffects();
        }

        protected void RefreshGauge()
        {
            var currentAlarmLevel = (int) DungeonManager.dungeonAwakeGauge.GetCurrentAlarmLevel();

            labelAwakeLevel.text = currentAlarmLevel.ToString();
            var normalizedValue = DungeonManager.dungeonAwakeGauge.GetNormalizedAwakeValue();

            // A near-zero normalized value after a rise means a level was just completed, so the
            // gauge animates up to full and is reset to empty when the tween is killed, which
            // under DOTween's default auto-kill includes its normal end; without a rise it simply
            // drains to empty.
            if (Mathf.Abs(normalizedValue) < 0.01f)
            {
                if (valueBeforeChange < DungeonManager.dungeonAwakeGauge.GetAwakeValue())
                    FillTo(1, tweenEase: Ease.InOutExpo)
                        .OnKill(() => imgGauge.fillAmount = 0);
                else FillTo(0, tweenEase: Ease.InOutExpo);
            }
            else
            {
                // When the value dropped and the image is already empty, it restarts from full so
                // the tween drains downward, e.g. previous 12, now 8, fill 0: fill becomes 1, then
                // tweens down to the normalized value.
                if (valueBeforeChange > DungeonManager.dungeonAwakeGauge.GetAwakeValue() &&
                    imgGauge.fillAmount < 0.01f) imgGauge.fillAmount = 1;
                FillTo(normalizedValue, 1, Ease.InOutExpo);
            }

            // Saved after either branch so the next refresh compares against this one.
            valueBeforeChange = DungeonManager.dungeonAwakeGauge.GetAwakeValue();
        }

        public Tweener FillTo(float fillValue, float tweenSpeed = 1, Ease tweenEase = Ease.InOutExpo)
        {
            // Threshold for the next increase effect, bumped by 0.2 on start; e.g. fill 0.3 gives
            // 0.5, then 0.7 once 0.5 is passed. When the fill moves down it stays above every
            // value reached, so effects spawn only while the gauge rises.
            var nextStep = imgGauge.fillAmount;

            return
                imgGauge.DOFillAmount(fillValue, tweenSpeed).SetEase(tweenEase)
                    .OnStart(() =>
                    {
                        // The start effect is shown only for a change larger than 0.01, and
                        // OnComplete hides it again.
                        if (Mathf.Abs(fillValue - imgGauge.fillAmount) > .01f)
                            goFXStart.SetActive(true);
                        nextStep += .2f;
                    })
                    .OnUpdate(() =>
                    {
                        // The marker turns clockwise in step with the fill, one full turn at fill
                        // 1.
                        goRotator.transform.localEulerAngles = new Vector3(0, 0, -imgGauge.fillAmount * 360);

                        if (imgGauge.fillAmount >= nextStep)
                        {
                            nextStep += .2f;
                            var go = Instantiate(prefabFXIncreased, goIncreasedContainer.transform);
                            // The effect is angled at the start of the 0.2 segment just crossed,
                            // not at the current fill.
                            go.transform.localEulerAngles = new Vector3(0, 0, -(imgGauge.fillAmount - .2f) * 360);
                        }
                    })
                    .OnComplete(() => { goFXStart.SetActive(false); });
        }

        protected void RefreshEffects()
        {
            List<DungeonModifier> dungeonModifiers = DungeonManager.GetModifiers();

            // Buttons beyond the modifier count are hidden, and modifiers beyond the button count
            // are not shown.
            for (int i = 0; i < btnAwakeEffects.Count; i++)
            {
                if (i >= dungeonModifiers.Count)
                    btnAwakeEffects[i].gameObject.SetActive(false);
                else
                {
                    btnAwakeEffects[i].gameObject.SetActive(true);
                    // Each button gets a one-line description built from the modifier's translated
                    // text.
                    btnAwakeEffects[i].SetDescription(new List<string>()
                        {dungeonModifiers[i].description.TranslateAndFormat()});
                    btnAwakeEffects[i].icon.sprite = dungeonModifiers[i].icon;
                }
            }
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
