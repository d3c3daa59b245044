using Mechanicus.Dungeon.Data.Attributes;
using Attribute = Mechanicus.Dungeon.Data.Attributes.Attribute;
using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Bonus pour les buffs de tp
    /// </summary>
    public class BuffServoskullTpBuff : Buff, IBuffSingleton
    {
        /// <summary>
        /// Bonus damage that a servoskull gives to units.
        /// </summary>
        [SerializeField]
        private int nbDmg;

        /// <summary>
        /// Cached attribute of this instance, built with its own guid and damage.
        /// </summary>
        private AttributeDamage attrDamage;

        public int GetNbDmg()
        {
            return nbDmg;
        }

        /// <summary>
        /// Built on the first call with an additive modifier; for example, with nbDmg 2 it adds 2
        /// to damage.
        /// </summary>
        public AttributeDamage GetAttributeDamage()
        {
            if (attrDamage != null)
            {
                return attrDamage;
            }
            attrDamage = new AttributeDamage(nbDmg);
            attrDamage.SetGuid(GetGuid());
            attrDamage.SetType(Attribute.TYPE.ADD);
            return attrDamage;
        }

        public override object Clone()
        {
            var buff = base.Clone() as BuffServoskullTpBuff;
            buff.nbDmg = nbDmg;
            buff.attrDamage = null;
            return buff;
        }
    }
}
