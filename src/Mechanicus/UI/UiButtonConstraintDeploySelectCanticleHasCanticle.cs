/*
 * Enables a deploy button only while the canticle selection window reports at least one canticle.
 * It polls the count each frame and calls RefreshButtonState only when the result changes. The
 * cache is nullable, and null means not yet evaluated.
 */
using ZenveVik.GameSystems.Ui;
using Mechanicus.ArkMechanicus.UI;
using Rewired;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.UI
{
    [RequireComponent(typeof(UiButton))]
    public class UiButtonConstraintDeploySelectCanticleHasCanticle : UiButtonConstraint
    {
        [SerializeField] private UIArkMechDeployCanticleSelectionWindow window;
        [ShowInInspector] private bool? isValid;
        
        private void OnEnable()
        {
            // Clearing the cache on enable forces a refresh on the first Update, even if the
            // result matches the last known value.
            isValid = null;
        }

        private void OnDisable()
        {
            isValid = null;
        }
        
        private void Update()
        {
            if (window == null) 
                return;
            
            var hasCanticle = window.GetCanticleCount() > 0;
            if (isValid == null)
            {
                isValid = hasCanticle;
                RefreshButtonState();
            }
            else if (isValid != hasCanticle)
            {
                isValid = hasCanticle;
                RefreshButtonState();
            }
        }
        
        /// <summary>
        /// Returns the cached result and computes it only when unset; with no window assigned, the
        /// button is invalid.
        /// </summary>
        public override bool IsValid()
        {
            if (window == null) 
                return false;
            
            if (isValid == null)
                isValid = window.GetCanticleCount() > 0;
            return isValid.Value;
        }
    }
}
