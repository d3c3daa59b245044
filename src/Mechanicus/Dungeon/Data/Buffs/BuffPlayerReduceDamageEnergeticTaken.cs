/*
 * This player modifier adds reduiceDamage to AttributeReceiveDamageEnergeticDecrease. The amount
 * is serialised privately and carried through Clone.
 */
using Mechanicus.Dungeon.Data.Attributes;
using Attribute = Mechanicus.Dungeon.Data.Attributes.Attribute;
using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Une zone qui reduit les dégats reçus par les joueurs
    /// </summary>
    public class BuffPlayerReduceDamageEnergeticTaken : BuffPlayerAttributeModifier<AttributeReceiveDamageEnergeticDecrease>
    {
        [SerializeField]
        private int reduiceDamage;

        public override object Clone()
        {
            var buff = base.Clone() as BuffPlayerReduceDamageEnergeticTaken;
            buff.reduiceDamage = reduiceDamage;
            return buff;
        }

        public override float GetAttributeValue()
        {
            // The int is widened to float. For example, reduiceDamage 3 returns 3.0, which feeds
            // an ADD modifier on the energy damage-decrease attribute.
            return reduiceDamage;
        }

        protected override Attribute.TYPE GetAttributeType()
        {
            return Attribute.TYPE.ADD;
        }
    }
}
