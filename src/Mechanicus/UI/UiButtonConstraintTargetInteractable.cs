/*
 * Makes a UiButton's validity follow a Selectable's interactable flag. Update polls the flag every
 * frame and caches it in isActive. It calls RefreshButtonState only on the first read and when the
 * flag changes. IsValid returns the cached value and fills the cache if Update has not run yet.
 * OnDisable clears the cache, so the next Update after re-enabling reads the flag again and
 * refreshes the button.
 */
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Mechanicus.UI
{
    // Some setting may not be active depending on the state of the game
    // We want EventsSystem to execute Navigation StateChangeNewSelection, StateChangeValidation only for active targets
    // DO NOT REMOVE THIS CLASS
    [RequireComponent(typeof(ZenveVik.GameSystems.Ui.UiButton))]
    public class UiButtonConstraintTargetInteractable : ZenveVik.GameSystems.Ui.UiButtonConstraint
    {
        // --------------------------------------------------------------------

        [SerializeField] Selectable selectable;

        // --------------------------------------------------------------------

        [Sirenix.OdinInspector.ShowInInspector] bool? isActive = null;

        // --------------------------------------------------------------------

        void OnEnable()
        {
            
        }

        void OnDisable()
        {
            // Clearing the cache makes the first Update after re-enabling refresh the button, even
            // if the flag changed while the component was off.
            isActive = null;
        }

        void Update()
        {
            // With no Selectable assigned, the button is never refreshed from here, and IsValid
            // returns true, so the constraint never blocks.
            if (selectable == null)
                return;

            if (!isActive.HasValue)
            {
                isActive = selectable.interactable;
                RefreshButtonState();
            }
            else
            {
                // If the flag is unchanged there is no refresh, so RefreshButtonState runs once
                // per change and not every frame.
                if (isActive.Value == selectable.interactable)
                    return;

                isActive = selectable.interactable;
                RefreshButtonState();
            }
        }

        public override bool IsValid()
        {
            if (selectable == null)
                return true;

            if (!isActive.HasValue)
                isActive = selectable.interactable;

            // The value can be up to a frame old, because only Update re-reads it once the cache
            // is filled.
            return isActive.Value;
        }
    }
}
