using System;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.ArkMechanicus.UI;
using UnityEngine;

namespace Mechanicus.ArkMechanicus
{
    /// <summary>
    /// Clickable spot of a leader in the team sector, under its ArkMechTeamSlot. Hovering it reports
    /// the leader to OnEnter (and leaving to OnExit), clicking it reports the leader's index to
    /// OnBtnSlotClick; an empty slot reports nothing. The handlers are static: the team window that
    /// was selected last receives them.
    /// </summary>
    [RequireComponent(typeof(Collider))]
    public class HUDArkMechTeamSlotButton : MonoBehaviour, ISelectableSlot, IClickableSlot
    {
        public static Action<EntityData> OnEnter;
        public static Action OnExit;
        public static event Action<int> OnBtnSlotClick;

        [SerializeField]
        private ArkMechTeamSlot slot;

        private bool isHovered;

        public Transform SlotTransform
        {
            get { return transform; }
        }

        public ArkMechTeamSlot Slot
        {
            get
            {
                if (slot == null)
                {
                    slot = GetComponentInParent<ArkMechTeamSlot>();
                }
                return slot;
            }
        }

        public void OnMouseEnter()
        {
            if (UIArkMechanicus.IsLocked || Slot == null || !Slot.HasTechpriest)
            {
                return;
            }

            isHovered = true;
            OnEnter?.Invoke(Slot.GetTechpriestData());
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

        public void OnMouseUpAsButton()
        {
            if (UIArkMechanicus.IsLocked || Slot == null || !Slot.HasTechpriest)
            {
                return;
            }

            OnBtnSlotClick?.Invoke(Slot.TechpriestIndex);
        }

        private void OnDisable()
        {
            OnMouseExit();
        }
    }
}
