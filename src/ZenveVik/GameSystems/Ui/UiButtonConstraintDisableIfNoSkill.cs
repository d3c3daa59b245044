/*
 * Keeps a button enabled only while the referenced weapon button has a skill or equipment.
 */
using ZenveVik.GameSystems.Ui;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Dungeon.UI;
using Sirenix.OdinInspector;
using UnityEngine;
using Rewired;

namespace ZenveVik.GameSystems.Ui
{
    [RequireComponent(typeof(UiButton))]
    public class UiButtonConstraintDisableIfNoSkill : UiButtonConstraint
    {
        [SerializeField] private UIBtnEquipmentWeapon UIBtnEquipmentWeapon;
        [ShowInInspector] private bool isActive;
        
        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }
        
        private void Update()
        {
            // isActive starts false and is flipped with a refresh whenever IsValid disagrees with
            // it, so refreshes happen only on changes.
            if (isActive == IsValid()) return;

            isActive = !isActive;
            RefreshButtonState();
        }
        
        public override bool IsValid()
        {
            return UIBtnEquipmentWeapon.HasSkill() || UIBtnEquipmentWeapon.HasEquipement();
        }
    }
}
