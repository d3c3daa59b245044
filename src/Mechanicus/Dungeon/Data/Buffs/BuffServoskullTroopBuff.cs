/*
 * This singleton bonus for troop buffs holds three configured amounts: damage, movement and
 * critical, each with its own guid. Each attribute getter works the same way: on the first call it
 * builds an ADD attribute from its amount and guid, and after that it returns the cached one.
 * Clone copies the amounts and guids but clears the three caches. A clone therefore builds fresh
 * attributes on request instead of sharing the original's objects.
 */
using Mechanicus.Dungeon.Data.Attributes;
using Attribute = Mechanicus.Dungeon.Data.Attributes.Attribute;
using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Bonus pour les buffs de troupe
    /// </summary>
    public class BuffServoskullTroopBuff : Buff, IBuffSingleton
    {
        [SerializeField]
        private int nbDmg;
        [SerializeField]
        private Guid dmgGuid;

        /// <summary>
        /// nbMove is a float while the other two amounts are ints. It goes unchanged into
        /// AttributeMovementRangeMax.
        /// </summary>
        [SerializeField]
        private float nbMove;
        [SerializeField]
        private Guid moveGuid;

        [SerializeField]
        private int nbCritical;
        [SerializeField]
        private Guid criticalGuid;

        /// <summary>
        /// Cached modifiers of this instance, built with its own values and guids.
        /// </summary>
        private AttributeDamage attrDamage;
        private AttributeMovementRangeMax attrMove;
        private AttributeCritical attrCritical;

        public int GetNbDmg()
        {
            return nbDmg;
        }
        public float GetNbMove()
        {
            return nbMove;
        }
        public int GetNbCritical()
        {
            return nbCritical;
        }

        public AttributeDamage GetAttributeDamage()
        {
            if (attrDamage != null)
            {
                // A cached attribute keeps the amount from its first build. Changing nbDmg
                // afterwards does not alter what is returned.
                return attrDamage;
            }
            attrDamage = new AttributeDamage(nbDmg);
            attrDamage.SetGuid(dmgGuid);
            attrDamage.SetType(Attribute.TYPE.ADD);
            return attrDamage;
        }

        public AttributeMovementRangeMax GetAttributeMovement()
        {
            if (attrMove != null)
            {
                return attrMove;
            }
            // For example, nbMove 1.5 with moveGuid g gives an ADD movement attribute of 1.5
            // tagged g. The same object is returned on every later call.
            attrMove = new AttributeMovementRangeMax(nbMove);
            attrMove.SetGuid(moveGuid);
            attrMove.SetType(Attribute.TYPE.ADD);
            return attrMove;
        }
        /// <summary>
        /// Built once like the others, from this instance's nbCritical.
        /// </summary>
        public AttributeCritical GetAttributeCritical()
        {
            if (attrCritical != null)
            {
                return attrCritical;
            }
            attrCritical = new AttributeCritical(nbCritical);
            attrCritical.SetGuid(criticalGuid);
            attrCritical.SetType(Attribute.TYPE.ADD);
            return attrCritical;
        }

        public override object Clone()
        {
            var buff = base.Clone() as BuffServoskullTroopBuff;
            buff.nbDmg = nbDmg;
            buff.dmgGuid = dmgGuid;
            buff.nbMove = nbMove;
            buff.moveGuid = moveGuid;
            buff.nbCritical = nbCritical;
            buff.criticalGuid = criticalGuid;
            // Clearing the caches keeps the clone from handing out the original's attribute
            // instances. If those instances were shared, any change to one would show on both.
            buff.attrDamage = null;
            buff.attrMove = null;
            buff.attrCritical = null;
            return buff;
        }
    }
}
