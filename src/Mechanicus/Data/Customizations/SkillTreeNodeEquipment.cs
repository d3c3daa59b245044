using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Mechanicus.Data.Customizations
{
    /// <summary>
    /// Tree node that unlocks the equipment of one slot, picked among the branch's slots that no
    /// other node of the branch has taken. Choosing the slot spends the node's point.
    /// </summary>
    public class SkillTreeNodeEquipment : SkillTreeNode
    {
        /// <summary>
        /// The branch's equipment per slot, shared by reference with every equipment node of the
        /// branch (set by SkillTreeBranch.Initialize).
        /// </summary>
        [NonSerialized]
        public Dictionary<SLOT, List<Blueprint>> equipments;

        [NonSerialized]
        private List<SLOT> usedSlots = new List<SLOT>();

        /// <summary>
        /// Slots already chosen by the equipment nodes of the branch, this one included.
        /// </summary>
        public void SetUsedSlots(List<SLOT> usedSlots)
        {
            this.usedSlots = usedSlots != null ? new List<SLOT>(usedSlots) : new List<SLOT>();
        }

        public bool IsSlotChosen()
        {
            return GetData() != null && GetData().pointSpent > 0 && GetData().chosenSlot != SLOT.NONE;
        }

        /// <summary>
        /// NONE while no slot is chosen.
        /// </summary>
        public SLOT GetChosenSlot()
        {
            return IsSlotChosen() ? GetData().chosenSlot : SLOT.NONE;
        }

        /// <summary>
        /// Slots with at least one equipment that no equipment node of the branch has chosen, in
        /// the branch's order. Empty once this node has chosen.
        /// </summary>
        public List<SLOT> GetAvailableSlots()
        {
            List<SLOT> result = new List<SLOT>();
            if (equipments == null || IsSlotChosen())
            {
                return result;
            }

            foreach (KeyValuePair<SLOT, List<Blueprint>> pair in equipments)
            {
                if (pair.Key == SLOT.NONE || pair.Value == null || pair.Value.Count == 0)
                {
                    continue;
                }

                if (usedSlots != null && usedSlots.Contains(pair.Key))
                {
                    continue;
                }

                result.Add(pair.Key);
            }

            return result;
        }

        /// <summary>
        /// Chooses the slot and spends the node's point; ignored once a slot is chosen or for a
        /// slot without equipment.
        /// </summary>
        public void SelectSlot(SLOT slot)
        {
            if (IsSlotChosen() || GetData() == null || !GetAvailableSlots().Contains(slot))
            {
                return;
            }

            GetData().chosenSlot = slot;
            AddPointSpent();
        }

        /// <summary>
        /// A node is full once its slot is chosen.
        /// </summary>
        public bool IsFull()
        {
            return IsSlotChosen();
        }

        /// <summary>
        /// First equipment of the chosen slot, or null while none is chosen.
        /// </summary>
        [CanBeNull]
        public Blueprint GetCurrentEquipment()
        {
            List<Blueprint> blueprints = GetChosenBlueprints();
            return blueprints.Count > 0 ? blueprints[0] : null;
        }

        /// <summary>
        /// Every equipment of the chosen slot; empty while none is chosen.
        /// </summary>
        public List<Blueprint> GetUnlockedEquipments()
        {
            return new List<Blueprint>(GetChosenBlueprints());
        }

        private List<Blueprint> GetChosenBlueprints()
        {
            if (!IsSlotChosen() || equipments == null)
            {
                return new List<Blueprint>();
            }

            List<Blueprint> blueprints;
            if (!equipments.TryGetValue(GetData().chosenSlot, out blueprints) || blueprints == null)
            {
                return new List<Blueprint>();
            }

            return blueprints;
        }
    }
}
