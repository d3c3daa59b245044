/*
 * Decides whether an equipment may be used for a skill, and which slot item it shows. Concrete
 * subclasses build CanUse by chaining the protected checks. Each check returns ERROR.NONE when it
 * passes and a specific error code when it fails. SetEquipment must run before any check, and
 * before SlotItem is read without an override, because all of them go through the linked
 * equipment.
 */
using Mechanicus.Data.Customizations;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Skills;
using Sirenix.OdinInspector;
using System;
using UnityEngine;
using static Mechanicus.Dungeon.Config.ActionErrorConfig;

namespace Mechanicus.Dungeon.Data.Equipments
{
    [Serializable]
    public abstract class EquipmentInfo : IEquipmentInfo
    {
        private IEquipment equipment;

        [ShowInInspector]
        [SerializeField]
        private SLOT slot;
        /// <summary>
        /// Only the SlotItem setter sets this. Once it is true, the stored slotItem wins over
        /// whatever the equipment's customisation behaviour reports.
        /// </summary>
        private bool overrideSlotItem;
        [ShowInInspector]
        [SerializeField]
        private SLOT_ITEM slotItem;

        SLOT IEquipmentInfo.Slot { get => slot; set => slot = value; }
        SLOT_ITEM IEquipmentInfo.SlotItem
        {
            get
            {
                if(overrideSlotItem)
                    return slotItem;

                // Without an override, the slot item comes from the equipment's techpriest
                // customisation behaviour when it has one, and is DEFAULT otherwise.
                EquipmentBehaviourModelCustomizeTechpriest checkModelTp = equipment.Get<EquipmentBehaviourModelCustomizeTechpriest>();
                if(checkModelTp != null)
                {
                    return checkModelTp.GetSlotItem();
                }

                return SLOT_ITEM.DEFAULT;
            }
            set
            {
                overrideSlotItem = true;
                slotItem = value;
            }
        }

        void IEquipmentInfo.SetEquipment(IEquipment equipment)
        {
            this.equipment = equipment;
        }

        public abstract ERROR CanUse(ISkill skill);

        protected ERROR CheckNbUseInTurn()
        {
            // A limit of 0 means unlimited. Otherwise at least one use must remain: with a limit
            // of 2 and 2 uses this turn, remaining is 0 and LIMIT_USE_REACH is returned.
            if (equipment.GetLimitUseInTurn() == 0)
            {
                return ERROR.NONE;
            }
            else
            {
                if (equipment.GetRemainingUseInTurn() > 0)
                {
                    return ERROR.NONE;
                }
                else
                {
                    return ERROR.LIMIT_USE_REACH;
                }
            }
        }

        protected ERROR IsBroken()
        {
            EquipmentBehaviourBreakable breakable = equipment.GetBehaviours().Get<EquipmentBehaviourBreakable>();
            if (breakable == null)
            {
                return ERROR.NONE;
            }

            // Only equipment that carries the breakable behaviour can fail this check, and the
            // isBroken flag in its data decides.
            if (equipment.GetData<EquipmentBehaviourBreakableData>().isBroken)
            {
                return ERROR.EQUIPMENT_BROKEN;
            }

            return ERROR.NONE;
        }

        protected ERROR HasItem(ISkill skill)
        {
            EquipmentBehaviourConsumable consumable = equipment.Get<EquipmentBehaviourConsumable>();
            if (consumable == null)
            {
                return ERROR.NONE;
            }

            // Fails when the skill's consumable cost exceeds the stock. A cost of 2 against 1 item
            // in stock gives NOT_ENOUGHT_ITEM, while equal values pass.
            if (skill.GetAttributes().GetValue<Attributes.AttributeConsumableUseItem>() > equipment.GetData<EquipmentBehaviourConsumableData>().itemsInStock)
            {
                return ERROR.NOT_ENOUGHT_ITEM;
            }

            return ERROR.NONE;
        }

        protected ERROR IsMachineSpiritAngry()
        {
            EquipmentBehaviourMachineSpirit machineSpirit = equipment.Get<EquipmentBehaviourMachineSpirit>();
            if (machineSpirit == null)
            {
                return ERROR.NONE;
            }

            return ERROR.NONE;
        }
    }
}
