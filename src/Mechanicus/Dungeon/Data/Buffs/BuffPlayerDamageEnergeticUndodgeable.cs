/*
 * This player modifier acts on AttributeDamageEnergeticUndodgeable. It has no configurable amount
 * and always contributes a fixed 1 through an ADD modifier.
 */
using Mechanicus.Dungeon.Data.Attributes;
using Attribute = Mechanicus.Dungeon.Data.Attributes.Attribute;
using System;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Buff qui rend les dégats energetic pas esquivable
    /// </summary>
    public class BuffPlayerDamageEnergeticUndodgeable : BuffPlayerAttributeModifier<AttributeDamageEnergeticUndodgeable>
    {
        public override float GetAttributeValue()
        {
            // The value is constant, so every instance of this buff adds exactly 1.
            return 1;
        }

        protected override Attribute.TYPE GetAttributeType()
        {
            return Attribute.TYPE.ADD;
        }
    }
}
