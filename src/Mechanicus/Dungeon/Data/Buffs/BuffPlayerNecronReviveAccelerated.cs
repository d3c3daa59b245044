/*
 * This player-only singleton declares no triggers. Its only state is which accelerated-revive mode
 * applies: ONE_TURN, INSTANT or TWO_TURN.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs
{
    public class BuffPlayerNecronReviveAccelerated : BuffPlayerOnly, IBuffSingleton
    {
        public enum TYPE
        {
            ONE_TURN,
            INSTANT,
            TWO_TURN
        }

        /// <summary>
        /// This is the only field that Clone copies beyond the base.
        /// </summary>
        public TYPE type;

        public override object Clone()
        {
            var buff = base.Clone() as BuffPlayerNecronReviveAccelerated;
            buff.type = type;
            return buff;
        }
    }
}
