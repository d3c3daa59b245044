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
    public class UiButtonConstraintItemHasBlueprint : UiButtonConstraint
    {
        // --------------------------------------------------------------------

        [SerializeField]
        UIBlueprint UIBlueprint;

        // --------------------------------------------------------------------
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
        /// Refreshes the button only on frames where the unlocked state changes from the cached
        /// flag.
        /// </summary>
        void Update()
        {
            if (isActive == IsValid())
                return;

            // The early return proves the flag differs from IsValid(), so negating it brings the
            // two back in step.
            isActive = !isActive;
            RefreshButtonState();
        }

        public override bool IsValid()
        {
            // Reads UIBlueprint.Blueprint without a null check, so both must be assigned before
            // the first Update runs.
            if (!UIBlueprint.Blueprint.IsUnlocked())
                return false;
            return true;

        }
    }
}
