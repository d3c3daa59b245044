/*
 * This player modifier feeds AttributeDamage with an ADD modifier. Its amount comes from the
 * damage field, which is both public and serialised.
 */
using Mechanicus.Dungeon.Data.Attributes;
using Attribute = Mechanicus.Dungeon.Data.Attributes.Attribute;
using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Buff les dégats en fonction du buff
    /// </summary>
    public class BuffPlayerUpdateDamage : BuffPlayerAttributeModifier<AttributeDamage>
    {
        [SerializeField]
        public int damage;

        public override object Clone()
        {
            var buff = base.Clone() as BuffPlayerUpdateDamage;
            buff.damage = damage;
            return buff;
        }

        public override float GetAttributeValue()
        {
            // The int is widened to float. For example, damage 2 returns 2.0 to be added to the
            // damage attribute.
            return damage;
        }

        protected override Attribute.TYPE GetAttributeType()
        {
            return Attribute.TYPE.ADD;
        }
    }
}
