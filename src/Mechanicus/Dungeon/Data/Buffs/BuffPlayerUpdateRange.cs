using Mechanicus.Dungeon.Data.Attributes;
using UnityEngine;
using Attribute = Mechanicus.Dungeon.Data.Attributes.Attribute;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Adds range to the skills of every unit of the player.
    /// </summary>
    public class BuffPlayerUpdateRange : BuffPlayerAttributeModifier<AttributeRange>
    {
        /// <summary>
        /// Added to range; with 2 and a base of 5, the unit reaches 7.
        /// </summary>
        [SerializeField]
        public int range;

        public override object Clone()
        {
            var buff = base.Clone() as BuffPlayerUpdateRange;
            buff.range = range;
            return buff;
        }

        public int GetRange()
        {
            return range;
        }

        public override float GetAttributeValue()
        {
            return range;
        }

        protected override Attribute.TYPE GetAttributeType()
        {
            return Attribute.TYPE.ADD;
        }
    }
}
