/*
 * Keeps a button enabled only while its customization slot holds equipment, checking each frame.
 */
using ZenveVik.GameSystems.Ui;
using Mechanicus.ArkMechanicus.UI;
using Sirenix.OdinInspector;
using UnityEngine;
using Rewired;

namespace ZenveVik.GameSystems.Ui
{
    [RequireComponent(typeof(UiButton))]
    public class UiButtonConstraintDisableIfNoEquipement : UiButtonConstraint
    {
        [SerializeField] private UIArkMechCustomizationSlot UICustomizationSlot;
        [ShowInInspector] private bool isActive;
        
        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }
        
        private void Update()
        {
            // isActive mirrors the last reported validity and flips with a refresh on a mismatch;
            // it starts false, so an empty slot at start triggers no first refresh.
            if (isActive == IsValid()) return;

            isActive = !isActive;
            RefreshButtonState();
        }
        
        public override bool IsValid()
        {
            if (UICustomizationSlot.UiEquipment == null) {
                return false;
            }
            return true;
            
        }
    }
}
