/*
 * Makes this button valid only while another UiButton is in any state other than DISABLED. Update
 * computes that check every frame, caches it in isActive, and calls RefreshButtonState on the
 * first read and on each change. IsValid returns the cache and fills it itself if Update has not
 * run yet. OnDisable clears the cache so the next enable triggers a fresh refresh.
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
    public class UiButtonConstraintTargetUiButtonNotDisabled : ZenveVik.GameSystems.Ui.UiButtonConstraint
    {
        // --------------------------------------------------------------------

        [SerializeField] ZenveVik.GameSystems.Ui.UiButton button;

        // --------------------------------------------------------------------

        [Sirenix.OdinInspector.ShowInInspector] bool? isActive = null;

        // --------------------------------------------------------------------

        void OnEnable()
        {
            
        }

        void OnDisable()
        {
            // A null cache forces the first Update after re-enabling to refresh, even if the
            // watched button's state did not change.
            isActive = null;
        }

        void Update()
        {
            // With no watched button, nothing refreshes, and IsValid returns true, so the
            // constraint never blocks.
            if (button == null)
                return;

            // Every state except DISABLED counts as active, for example HIGHLIGHTED.
            bool b = button.state != ZenveVik.GameSystems.Ui.UiButton.STATE.DISABLED;

            if (!isActive.HasValue)
            {
                isActive = b;
                RefreshButtonState();
            }
            else
            {
                // A refresh happens only when the result flips, for example from DISABLED to any
                // other state.
                if (isActive.Value == b)
                    return;

                isActive = b;
                RefreshButtonState();
            }
        }

        public override bool IsValid()
        {
            if (button == null)
                return true;

            if (!isActive.HasValue)
                isActive = (button.state != ZenveVik.GameSystems.Ui.UiButton.STATE.DISABLED);

            // IsValid reuses the cached result, so within a frame it can lag a state change that
            // Update has not seen yet.
            return isActive.Value;
        }
    }
}
