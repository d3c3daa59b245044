using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Mechanicus.UI
{
    using Mechanicus;
    using Mechanicus.Saves;

    // Some setting may not be active depending on the state of the game
    // We want EventsSystem to execute Navigation StateChangeNewSelection, StateChangeValidation only for active targets
    // DO NOT REMOVE THIS CLASS
    [RequireComponent(typeof(ZenveVik.GameSystems.Ui.UiButton))]
    public class UiButtonConstraintTechpriestSlotUnlocked : ZenveVik.GameSystems.Ui.UiButtonConstraint
    {
        // --------------------------------------------------------------------

        [SerializeField] UIArkMechDeployTechpriest slotTechpriest;

        // --------------------------------------------------------------------

        [Sirenix.OdinInspector.ShowInInspector] bool? isValid = null;

        // --------------------------------------------------------------------

        void OnEnable()
        {
            // Reset on both enable and disable so the Data check is redone once each time the
            // component becomes active.
            isValid = null;
        }

        void OnDisable()
        {
            isValid = null;
        }

        public override bool IsValid()
        {
            // A missing slot reference makes the button invalid.
            if (slotTechpriest == null)
                return false;

            // Computed once and cached. A change to slotTechpriest.Data while enabled is not seen
            // until the component is re-enabled, and this class has no Update that calls
            // RefreshButtonState.
            if (!isValid.HasValue)
                isValid = !(slotTechpriest.Data == null);

            return (isValid.Value);
        }
    }
}
