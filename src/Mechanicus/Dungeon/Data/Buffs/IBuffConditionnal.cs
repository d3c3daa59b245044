using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Buff that checks the unit once more just before it is added; false drops the buff.
    /// </summary>
    public interface IBuffConditionnal
    {
        bool ShouldApply(INodeBuffable nodeBuffable);
    }
}
