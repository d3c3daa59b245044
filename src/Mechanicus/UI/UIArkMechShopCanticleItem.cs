/*
 * One canticle entry in the ark shop list. Initialize reads the unlock state from the save. A
 * locked secret canticle is masked with the unknown name, icon and goal. Any other canticle shows
 * its localized name with a level suffix, its icon, its effect lines, and its unlock goal with a
 * progress bar. Locked entries hide the effects, show the goal and dim the icon. Hovering plays a
 * sound and, unless the entry is secret, passes the canticle to onRollover; leaving calls
 * onRollout.
 */
using System;
using I2.Loc;
using Mechanicus.Data.Canticles;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Mechanicus.Saves;
using ZenveVik.AssetLibrary;
using Mechanicus.ArkMechanicus.Libraries;

using ZenveVik.I2Localization;

namespace Mechanicus.UI
{
    [Serializable]
    public class UIArkMechShopCanticleItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField]
        public Canticle canticle;
        [SerializeField]
        private TextMeshProUGUI canticleName;
        [SerializeField]
        private TextMeshProUGUI canticleGoal;
        [SerializeField]
        private GameObject taskGameObject;
        [SerializeField]
        private TextMeshProUGUI effect;
        
        public Image imgIcon;
        public Image imgCanticleGoalProgress;

        public Action<Canticle> onRollover;
        public Action onRollout;

        /// <summary>
        /// Reset by every Initialize and set only by Secret; it blocks both rollover callbacks.
        /// </summary>
        public bool isSecret = false;
        
        public UiButtonGamepadScrollbarCanticle scrollbarCanticle;

        public void Initialize()
        {
            var unlocked = SaveManager.Get().dataArk.canticles.IsCanticleUnlocked(canticle);
            
            isSecret = false;
            // Only locked secret canticles are masked; once unlocked, they take the normal path.
            if (!unlocked && canticle.canticleSecret)
            {
                Secret();
                return;
            }

            canticleName.text = canticle.canticleName.TranslateAndFormat();

            // A level value other than the three listed gets no suffix.
            switch (canticle.level)
            {
                case CANTICLE_LEVEL.LVL_1:
                    canticleName.text += " " + ScriptLocalization.Canticle.CanticleLevel.Format(1);
                    break;
                case CANTICLE_LEVEL.LVL_2:
                    canticleName.text += " " + ScriptLocalization.Canticle.CanticleLevel.Format(2);
                    break;
                case CANTICLE_LEVEL.LVL_3:
                    canticleName.text += " " + ScriptLocalization.Canticle.CanticleLevel.Format(3);
                    break;
            }

            imgIcon.sprite = canticle.icon;
            
            effect.text = string.Empty;
            
            // Every description line is followed by a newline, so the text ends with one.
            foreach (ILocalizable description in canticle.GetDescription())
                effect.text += description.Translate() + '\n';
            
            // The bar starts empty and stays empty when there is no objective or when the unlock
            // value is zero or less.
            imgCanticleGoalProgress.transform.localScale = new Vector3(0f, 1f, 1f);

            //If Goal
            if (canticle.unlockObjective != null)
            {
                var currentValue = canticle.unlockObjective.GetCurrentValue(SaveManager.Get().dataArk.gameStats);
                var unlockValue = canticle.unlockObjective.GetUnlockValue();
                
                //Change Text
                canticleGoal.text = canticle.unlockObjective.GetUnlockRequirement();
                canticleGoal.text += " " + ScriptLocalization.Canticle.CanticleProgression.Format(currentValue, unlockValue);
                
                if (unlockValue > 0f)
                {
                    // Progress is clamped to 0..1. For example, 3 of 10 gives a width scale of
                    // 0.3, and 12 of 10 gives 1.
                    var scaleValue = Mathf.Clamp01((float)currentValue / (float)unlockValue);
                    imgCanticleGoalProgress.transform.localScale = new Vector3(scaleValue, 1f, 1f);
                }
            }
            else
            {
                canticleGoal.text = "-";
            }

            taskGameObject.SetActive(!unlocked);
            
            effect.gameObject.SetActive(unlocked);
            
            // Multiplying white by 0.25 scales alpha too, so locked icons are both darker and
            // translucent.
            imgIcon.color = !unlocked ? Color.white * 0.25f : Color.white;
        }

        private void Secret()
        {
            isSecret = true;
            
            canticleName.text = ScriptLocalization.Canticle.CanticleUnknown;
            taskGameObject.SetActive(true);
            effect.gameObject.SetActive(false);
            imgIcon.color = Color.white;

            imgCanticleGoalProgress.transform.localScale = new Vector3(0f, 1f, 1f);
            
            canticleGoal.text = ScriptLocalization.Canticle.CanticleUnknown;

            imgIcon.sprite = AssetLibrary.Get<UILibrary>().sprCanticleUnknow;
        }

        /// <summary>
        /// The sound plays even for secret entries; only the callback is skipped.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            gameObject.SafePlayOneShot("event:/UI/M_UI_Rollover_Cantiques");
            if (isSecret)
                return;
            onRollover?.Invoke(canticle);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (isSecret)
                return;
            onRollout?.Invoke();
        }
    } 
}
