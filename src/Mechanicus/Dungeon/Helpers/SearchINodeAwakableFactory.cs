using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The nodes waiting for an alarm level.
    /// </summary>
    public static class SearchINodeAwakableFactory
    {
        public static List<INodeAwakable> GetAll()
        {
            return Search.INodeAwakables.GetAll();
        }
    }
}
