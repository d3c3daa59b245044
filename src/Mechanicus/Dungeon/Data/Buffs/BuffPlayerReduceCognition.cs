/*
 * This player-only singleton declares no triggers. Its type chooses how cognition is reduced:
 * halved, or removed entirely.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Buff qui reduit la cognition
    /// </summary>
    public class BuffPlayerReduceCognition : BuffPlayerOnly, IBuffSingleton
    {
        public enum TYPE
        {
            DIVIDE_BY_2,
            NO_COGNITION
        }

        public TYPE type;

        public override object Clone()
        {
            var buff = base.Clone() as BuffPlayerReduceCognition;
            buff.type = type;
            return buff;
        }
    }
}
