using System.Collections.Generic;
using Mechanicus.Dungeon.Entities;
using Attribute = Mechanicus.Dungeon.Data.Attributes.Attribute;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// What every buff offers: its identity, the attribute modifiers it carries and the check of
    /// whether a unit may receive it.
    /// </summary>
    public interface IBuff
    {
        System.Guid GetGuid();

        IEnumerable<Attribute> GetModifiers();

        bool CanTarget(INodeBuffable nodeBuffable);
    }
}
