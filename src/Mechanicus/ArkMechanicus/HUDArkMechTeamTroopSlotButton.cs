using System;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.ArkMechanicus.UI;
using UnityEngine;

namespace Mechanicus.ArkMechanicus
{
    /// <summary>
    /// Hover spot of a troop in the team sector, under its ArkMechTroopSlot: hovering an unlocked
    /// troop reports it to OnEnter, leaving it to OnExit. The handlers are static: the team window
    /// that was selected last receives them.
    /// </summary>
    [RequireComponent(typeof(Collider))]
    public class HUDArkMechTeamTroopSlotButton : MonoBehaviour, ISelectableSlot
    {
        public static Action<EntityData> OnEnter;
        public static Action OnExit;

        [SerializeField]
        private ArkMechTroopSlot slot;

        private bool isHovered;

        public Transform SlotTransform
        {
            get { return transform; }
        }

        public ArkMechTroopSlot Slot
        {
            get
            {
                if (slot == null)
                {
                    slot = GetComponentInParent<ArkMechTroopSlot>();
                }
                return slot;
            }
        }

        public void OnMouseEnter()
        {
            if (UIArkMechanicus.IsLocked || Slot == null || !Slot.IsUnlocked())
            {
                return;
            }

            EntityData troop = Slot.GetData();
            if (troop == null)
            {
                return;
            }

            isHovered = true;
            OnEnter?.Invoke(troop);
        }

        public void OnMouseExit()
        {
            if (!isHovered)
            {
                return;
            }

            isHovered = false;
            OnExit?.Invoke();
        }

        private void OnDisable()
        {
            OnMouseExit();
        }
    }
}
