/*
 * This singleton holds a private serialised limit on how many collections are allowed per turn.
 * The limit is exposed through GetMaxCollectPerTurn, and Clone copies it.
 */
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs
{
    public class BuffServoskullExtract : Buff, IBuffSingleton
    {
        [SerializeField]
        private int maxCollectPerTurn;

        public int GetMaxCollectPerTurn()
        {
            return maxCollectPerTurn;
        }

        public override object Clone()
        {
            var buff = base.Clone() as BuffServoskullExtract;
            buff.maxCollectPerTurn = maxCollectPerTurn;
            return buff;
        }
    }
}
