/*
 * This player modifier feeds AttributeMovementRangeMax with an ADD modifier. Its amount is the
 * movement field.
 */
using Mechanicus.Dungeon.Data.Attributes;
using Attribute = Mechanicus.Dungeon.Data.Attributes.Attribute;
using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Buff le mouvement en fonction du buff
    /// </summary>
    public class BuffPlayerUpdateMovement : BuffPlayerAttributeModifier<AttributeMovementRangeMax>
    {
        public int movement;

        public override object Clone()
        {
            var buff = base.Clone() as BuffPlayerUpdateMovement;
            buff.movement = movement;
            return buff;
        }

        public override float GetAttributeValue()
        {
            // The int is widened to float. For example, movement 1 returns 1.0, which is added to
            // the maximum movement range.
            return movement;
        }

        protected override Attribute.TYPE GetAttributeType()
        {
            return Attribute.TYPE.ADD;
        }
    }
}
