using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Skills;
using UnityEngine;

namespace Mechanicus.Data.Customizations
{
    /// <summary>
    /// The techpriest model: for each slot one of its parts is shown, chosen by look variant,
    /// equipment and level. Refresh dresses it from the techpriest's data and remembers that look,
    /// which ShowSavedModel restores after previews made with Show.
    /// </summary>
    public class CustomizationTechpriestModel : MonoBehaviour
    {
        /// <summary>
        /// One model part and the look it stands for.
        /// </summary>
        [Serializable]
        public class Part
        {
            public SLOT slot;
            public SLOT_ITEM item;
            public EQUIPMENT equipment;
            public EQUIPMENT_LEVEL level;
            public GameObject model;
        }

        /// <summary>
        /// Body slots that always show a part, the default one when nothing covers them.
        /// </summary>
        private static readonly SLOT[] BODY_SLOTS = { SLOT.HEAD, SLOT.ARMS, SLOT.TORSO, SLOT.LEGS };

        [SerializeField]
        private Animator animator;

        [SerializeField]
        private List<Part> parts = new List<Part>();

        /// <summary>
        /// Renderers that take the techpriest's cloth material.
        /// </summary>
        [SerializeField]
        private List<Renderer> clothRenderers = new List<Renderer>();

        private readonly Dictionary<SLOT, Part> shownParts = new Dictionary<SLOT, Part>();
        private readonly Dictionary<SLOT, Part> savedParts = new Dictionary<SLOT, Part>();

        private readonly List<ISkill> skills = new List<ISkill>();

        public Animator Animator
        {
            get
            {
                if (animator == null)
                {
                    animator = GetComponentInChildren<Animator>();
                }
                return animator;
            }
        }

        /// <summary>
        /// Hides every part, then shows the default look of the body slots and saves it.
        /// </summary>
        public void Initialize()
        {
            ShowDefault();
            Save();
        }

        /// <summary>
        /// Shows in the slot the part that best matches the look: the exact part, else the same
        /// variant and equipment at any level, else the same variant, else the slot's default part.
        /// The other parts of the slot are hidden; the saved look is not changed.
        /// </summary>
        public void Show(SLOT slot, SLOT_ITEM slotItem, EQUIPMENT equipment, EQUIPMENT_LEVEL level)
        {
            Part part = FindPart(slot, slotItem, equipment, level);
            ShowPart(slot, part);
        }

        /// <summary>
        /// Puts back the look saved by the last Refresh or Initialize.
        /// </summary>
        public void ShowSavedModel()
        {
            foreach (SLOT slot in GetSlots())
            {
                Part part;
                savedParts.TryGetValue(slot, out part);
                ShowPart(slot, part);
            }
        }

        /// <summary>
        /// Dresses the model for a techpriest: its cloth material and backpack, then every equipment
        /// with a model in the slot it is plugged in (or its first possible slot). The result is the
        /// saved look.
        /// </summary>
        public void Refresh(TechpriestInfo info, IEnumerable<IEquipment> equipments, IEnumerable<ISkill> skills)
        {
            this.skills.Clear();
            if (skills != null)
            {
                this.skills.AddRange(skills.Where(skill => skill != null));
            }

            ShowDefault();

            if (info != null)
            {
                if (info.defaultClothMaterial != null)
                {
                    foreach (Renderer clothRenderer in clothRenderers)
                    {
                        if (clothRenderer != null)
                        {
                            clothRenderer.material = info.defaultClothMaterial;
                        }
                    }
                }

                if (info.customBackpack != SLOT.NONE)
                {
                    Show(info.customBackpack, SLOT_ITEM.DEFAULT, EQUIPMENT.NONE, EQUIPMENT_LEVEL.LVL_1);
                }
            }

            if (equipments != null)
            {
                foreach (IEquipment equipment in equipments)
                {
                    ShowEquipment(equipment);
                }
            }

            Save();
        }

        private void ShowEquipment(IEquipment equipment)
        {
            if (equipment == null)
            {
                return;
            }

            EquipmentBehaviourModelCustomizeTechpriest model = equipment.Get<EquipmentBehaviourModelCustomizeTechpriest>();
            if (model == null)
            {
                return;
            }

            SLOT slot = equipment.GetInfo() != null ? equipment.GetInfo().Slot : SLOT.NONE;
            if (slot == SLOT.NONE)
            {
                List<SLOT> availableSlots = model.GetAvailableSlots();
                if (availableSlots == null || availableSlots.Count == 0)
                {
                    return;
                }
                slot = availableSlots[0];
            }

            Show(slot, model.GetSlotItem(), model.GetEquipmentType(), model.GetEquipmentLevel());
        }

        private void ShowDefault()
        {
            foreach (SLOT slot in GetSlots())
            {
                ShowPart(slot, null);
            }

            foreach (SLOT slot in BODY_SLOTS)
            {
                Show(slot, SLOT_ITEM.DEFAULT, EQUIPMENT.NONE, EQUIPMENT_LEVEL.LVL_1);
            }
        }

        private void Save()
        {
            savedParts.Clear();
            foreach (KeyValuePair<SLOT, Part> pair in shownParts)
            {
                savedParts[pair.Key] = pair.Value;
            }
        }

        private void ShowPart(SLOT slot, Part shown)
        {
            foreach (Part part in parts)
            {
                if (part != null && part.slot == slot && part.model != null)
                {
                    part.model.SetActive(part == shown);
                }
            }

            if (shown != null)
            {
                shownParts[slot] = shown;
            }
            else
            {
                shownParts.Remove(slot);
            }
        }

        [CanBeNull]
        private Part FindPart(SLOT slot, SLOT_ITEM slotItem, EQUIPMENT equipment, EQUIPMENT_LEVEL level)
        {
            List<Part> slotParts = parts.Where(part => part != null && part.slot == slot).ToList();

            Part found = slotParts.FirstOrDefault(part => part.item == slotItem && part.equipment == equipment && part.level == level);
            if (found == null)
            {
                found = slotParts.FirstOrDefault(part => part.item == slotItem && part.equipment == equipment);
            }
            if (found == null)
            {
                found = slotParts.FirstOrDefault(part => part.item == slotItem && part.equipment == EQUIPMENT.NONE);
            }
            if (found == null)
            {
                found = slotParts.FirstOrDefault(part => part.item == SLOT_ITEM.DEFAULT && part.equipment == EQUIPMENT.NONE);
            }

            return found;
        }

        private IEnumerable<SLOT> GetSlots()
        {
            return parts.Where(part => part != null).Select(part => part.slot).Distinct().ToList();
        }
    }
}
