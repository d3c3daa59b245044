/*
 * Keeps a serialized attribute container for the equipment and recreates it whenever it is null,
 * on initialize, on load or when read. It asks for no data type and adds no skills.
 */
using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Skills;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Equipments
{
    /// <summary>
    /// The equipment's own attributes, such as the number of uses allowed in a turn.
    /// </summary>
    [Serializable]
    public class EquipmentBehaviourAttributable : IEquipmentBehaviour, IAttributable
    {
        [SerializeField]
        private AttributeModifierContainer attributes = new AttributeModifierContainer();

        /// <summary>
        /// Rebuilds an empty container when deserialization left the field null, so callers never
        /// get null.
        /// </summary>
        public AttributeModifierContainer GetAttributes()
        {
            if (attributes == null)
            {
                attributes = new AttributeModifierContainer();
            }

            return attributes;
        }

        /// <summary>
        /// Initialize and Load both only run that null check, so a fresh equipment and a loaded one
        /// read the same container.
        /// </summary>
        void IEquipmentBehaviour.Initialize(IEquipment equipment)
        {
            GetAttributes();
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
