using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Saves;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ZenveVik.GameSystems.Ui
{
    // Some setting may not be active depending on the state of the game
    // We want EventsSystem to execute Navigation StateChangeNewSelection, StateChangeValidation only for active targets
    // DO NOT REMOVE THIS CLASS
    [RequireComponent(typeof(UiButton))]
    public class UiButtonConstraintShipSkillUnlocked : UiButtonConstraint
    {
        // --------------------------------------------------------------------

        [SerializeField]
        UIArkMechShopShipSkillButton UIShipskill;

        // --------------------------------------------------------------------
        //////////////////
        // MEMBERS
    
        [Sirenix.OdinInspector.ShowInInspector]
        bool isActive;

        // --------------------------------------------------------------------

        void OnEnable()
        {
        }

        void OnDisable()
        {
        }

        /// <summary>
        /// Refreshes the button only on frames where the unlock result differs from the cached
        /// flag.
        /// </summary>
        void Update()
        {
            if (isActive == IsValid())
                return;

            // The early return proves the two differ, so negating the flag matches it to IsValid()
            // again.
            isActive = !isActive;
            RefreshButtonState();
        }

        public override bool IsValid()
        {
            // Reads UIShipskill.shipSkill without a null check, so both must be assigned before
            // this component updates.
            if ( UIShipskill.shipSkill.IsUnlocked())
                return true;
            return false;

        }
    }
}
