using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Skills;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Equipments
{
    /// <summary>
    /// Attributes the equipment adds to its owner's as modifiers (range, movement...). They are
    /// given when a fresh equipment is bound to its owner; an owner already holding them does not
    /// get them twice, and a loaded owner keeps the ones it was saved with.
    /// </summary>
    [Serializable]
    public class EquipmentBehaviourOwnerAttributeModifier : IEquipmentBehaviour
    {
        [SerializeField]
        private AttributeModifierContainer attributes = new AttributeModifierContainer();

        /// <summary>
        /// The modifiers given to the owner, held as the base attributes of this container.
        /// </summary>
        public AttributeModifierContainer GetAttributes()
        {
            if (attributes == null)
            {
                attributes = new AttributeModifierContainer();
            }

            return attributes;
        }

        void IEquipmentBehaviour.Initialize(IEquipment equipment)
        {
            IAttributable owner = equipment != null ? equipment.GetSkillable() as IAttributable : null;
            if (owner == null || owner.GetAttributes() == null)
            {
                return;
            }

            AttributeModifierContainer ownerAttributes = owner.GetAttributes();
            foreach (Attributes.Attribute attribute in GetAttributes().GetAll())
            {
                if (attribute != null && !ownerAttributes.HasModifier(attribute))
                {
                    ownerAttributes.AddModifier(attribute);
                }
            }
        }

        void IEquipmentBehaviour.Load(IEquipment equipment)
        {
            GetAttributes();
        }

        Type IEquipmentBehaviour.GetDataType()
        {
            return null;
        }

        IEnumerable<ISkill> IEquipmentBehaviour.GetAdditionalSkills()
        {
            yield break;
        }
    }
}
