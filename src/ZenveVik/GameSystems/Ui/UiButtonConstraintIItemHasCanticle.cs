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
    public class UiButtonConstraintIItemHasCanticle : UiButtonConstraint
    {
        // --------------------------------------------------------------------

        [SerializeField]
        Mechanicus.UI.UIArkMechShopCanticleItem UICanticle;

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
        /// Polls every frame but calls RefreshButtonState only when the result of IsValid() differs
        /// from the cached flag, so the button is not refreshed on every frame.
        /// </summary>
        void Update()
        {
            if (isActive == IsValid())
                return;

            // Negating is enough because the early return above proves isActive differs from
            // IsValid().
            isActive = !isActive;
            RefreshButtonState();
        }

        /// <summary>
        /// Valid only while a canticle item reference is assigned. Nothing else about the item is
        /// checked.
        /// </summary>
        public override bool IsValid()
        {
            if (UICanticle == null )
                return false;
            return true;

        }
    }
}
