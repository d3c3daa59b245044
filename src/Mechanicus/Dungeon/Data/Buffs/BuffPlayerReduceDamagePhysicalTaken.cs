using Mechanicus.Dungeon.Data.Attributes;
using Attribute = Mechanicus.Dungeon.Data.Attributes.Attribute;
using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Une zone qui reduit les dégats reçus par les joueurs
    /// </summary>
    public class BuffPlayerReduceDamagePhysicalTaken : BuffPlayerAttributeModifier<AttributeReceiveDamagePhysicalDecrease>
    {
        /// <summary>
        /// Set in the inspector; its value is used whole as the additive reduction.
        /// </summary>
        [SerializeField]
        private int reduiceDamage;

        public override object Clone()
        {
            var buff = base.Clone() as BuffPlayerReduceDamagePhysicalTaken;
            buff.reduiceDamage = reduiceDamage;
            return buff;
        }

        /// <summary>
        /// The amount is added to the physical damage-decrease attribute, so each physical hit is
        /// that much lower.
        /// </summary>
        public override float GetAttributeValue()
        {
            return reduiceDamage;
        }

        protected override Attribute.TYPE GetAttributeType()
        {
            return Attribute.TYPE.ADD;
        }
    }
}
