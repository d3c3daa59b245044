/*
 * A 3D click target that raises the static OnBtnCanticleClick event when the mouse is released
 * over it, unless UIArkMechanicus is locked. The hover handlers only check the lock and do nothing
 * else.
 */
using System;
using Mechanicus.ArkMechanicus.UI;
using UnityEngine;

namespace Mechanicus.ArkMechanicus
{
    /// <summary>
    /// Unity sends OnMouse callbacks only to objects with a collider, so one is required.
    /// </summary>
    [RequireComponent(typeof(Collider))]

    public class HUDArkMechMissionButtonCanticles : MonoBehaviour
    {
        public static event Action OnBtnCanticleClick;

        private void Start()
        {

        }

        #region INPUT

        private void OnMouseEnter()
        {
            if (UIArkMechanicus.IsLocked)
                return;
            
        }

        private void OnMouseExit()
        {
            if (UIArkMechanicus.IsLocked)
                return;

        }
        
        private void OnMouseUpAsButton()
        {
            if (UIArkMechanicus.IsLocked)
                return;
            
            OnBtnCanticleClick?.Invoke();
        }
        #endregion
        
        #region API
        #endregion
    }
}
