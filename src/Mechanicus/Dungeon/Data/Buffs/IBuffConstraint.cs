using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// One rule a unit must pass for a buff to be put on it; a buff holds any number of them.
    /// </summary>
    public interface IBuffConstraint
    {
        bool CanTarget(INodeBuffable nodeBuffable);
    }
}
