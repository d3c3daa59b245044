/*
 * This singleton holds a private serialised damage amount, exposed only through GetNbDamage. Clone
 * copies that amount.
 */
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs
{
    public class BuffServoskullAttack : Buff, IBuffSingleton
    {
        [SerializeField]
        private int nbDamage;

        public int GetNbDamage()
        {
            return nbDamage;
        }

        public override object Clone()
        {
            var buff = base.Clone() as BuffServoskullAttack;
            buff.nbDamage = nbDamage;
            return buff;
        }
    }
}
