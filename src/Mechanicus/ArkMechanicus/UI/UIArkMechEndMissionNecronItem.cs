/*
 * Shows one portrait entry in the end-of-mission kill list and counts repeated kills of the same
 * entity. Populate records the type and hides the container; when data is given, it adds one to a
 * running kill count and refreshes the portrait and the localized count text. Show then reveals
 * the container. The first kill pops the container in, while later kills pulse and tint the count
 * text. In both cases the cost handler receives a bonus computed from the entity's end-mission
 * score and the kill count.
 */
using DG.Tweening;
using JetBrains.Annotations;
using Mechanicus.ArkMechanicus.Config;
using Mechanicus.Config;
using Mechanicus.Config.I2Localization;
using Mechanicus.Data.Entities;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ZenveVik.Utils.I2Localization;


namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechEndMissionNecronItem : MonoBehaviour
    {
        public EntityDataBase.TYPE type;

        public Image portrait;
        public TextMeshProUGUI nbKilled;

        public RectTransform container;

        public UIArkMechCostHandler costHandler;

        /// <summary>
        /// Running kill count. It starts at 0 and is only ever increased, so it also decides which
        /// branch Show takes.
        /// </summary>
        private int nbKilledValue = 0;

        private int currentReward = 0;

        public void Populate([NotNull] EntityControllableDataBase baseData, EntityDataBase.TYPE type)
        {
            this.type = type;
            // The container is hidden even when baseData is null and the method returns early.
            this.container.gameObject.SetActive(false);

            if (baseData == null)
            {
                return;
            }

            // Each non-null Populate call on the same item adds one kill, so a second call makes
            // Show take the repeat-kill branch.
            nbKilledValue++;

            portrait.sprite = baseData.sprAvatar;
            portrait.material = baseData.matAvatar;
            nbKilled.text = I2LocalizationManager.Format(I2.Loc.ScriptLocalization.HUB.Mission_End_NecronKilled, nbKilledValue);
        }

        public void Show([NotNull] EntityControllableDataBase entityControllableDataBase)
        {
            this.container.gameObject.SetActive(true);

            if (nbKilledValue > 1)
            {
                // Killing the running tweens first stops overlapping pulses when Show is called
                // again quickly.
                nbKilled.rectTransform.DOKill();
                // Two yoyo loops scale the text up to 1.5 and back, so it ends at its starting
                // scale.
                nbKilled.rectTransform.DOScale(1.5f, 0.25f).SetEase(Ease.OutExpo).SetLoops(2, LoopType.Yoyo).OnStart(() => {
                    FmodExtensions.SafePlayOneShot(gameObject, "event:/UI/UI_MissionRewards/M_UI_MissionR_Multiplication_Necron");
                });

                nbKilled.DOKill();
                nbKilled.DOColor(Color.green, 0.25f).SetEase(Ease.OutExpo).SetLoops(2, LoopType.Yoyo);
            }
            else
            {
                // Starting at 1.25 and tweening down to 1 gives a shrink-in pop for the first
                // appearance.
                this.container.transform.localScale = Vector3.one * 1.25f;
                this.container.DOKill();
                this.container.DOScale(1.0f, 0.25f);
                FmodExtensions.SafePlayOneShot(gameObject, "event:/UI/UI_MissionRewards/M_UI_MissionR_Apparition_PortraitNecron");
            }

            // The bonus depends on nbKilledValue, so each repeat kill passes the handler a value
            // recomputed for the new count.
            costHandler.Initialize(GameplayConfig.GetNecronKilledBonus(entityControllableDataBase.GetResourceEndMissionScore(), nbKilledValue), false, true, false, true, "event:/UI/UI_MissionRewards/M_UI_MissionR_Blackstone_Increment");
        }
    }
}
