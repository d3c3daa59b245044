/*
 * A 3D button for the mission list. Hovering tweens the "_transition" float on tableMr's material
 * up to 0.5, and leaving tweens it back down to 0.1. A click raises the static OnBtnMissionsClick
 * event. All of this is ignored while UIArkMechanicus is locked.
 */
using System;
using DG.Tweening;
using Mechanicus.ArkMechanicus.UI;
using UnityEngine;

namespace Mechanicus.ArkMechanicus
{
    [RequireComponent(typeof(Collider))]
    public class HUDArkMechMissionButtonMissions : MonoBehaviour
    {
        public MeshRenderer tableMr;
        public static event Action OnBtnMissionsClick;

        private void Start()
        {
        }

        #region INPUT

        private void OnMouseEnter()
        {
            if (UIArkMechanicus.IsLocked)
                return;
            // The getter reads the current value when the tween starts, so a hover that interrupts
            // the exit tween resumes from wherever the value already is. Both tweens last 0.5 s.
            DOTween.To(() => {
                return tableMr.material.GetFloat("_transition");
            }, x => {
                tableMr.material.SetFloat("_transition", x);
            }, 0.5f, 0.5f);
        }

        private void OnMouseExit()
        {
            if (UIArkMechanicus.IsLocked)
                return;
            DOTween.To(() => {
                return tableMr.material.GetFloat("_transition");
            }, x => {
                tableMr.material.SetFloat("_transition", x); 
            }, 0.1f, 0.5f);
        }

        private void OnMouseUpAsButton()
        {
            if (UIArkMechanicus.IsLocked)
                return;

            OnBtnMissionsClick?.Invoke();
        }
        #endregion
        
        #region API
        #endregion
    }
}
