using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The nodes saved with the battle.
    /// </summary>
    public static class SearchINodeSaveableFactory
    {
        public static List<INodeSaveable> GetAll()
        {
            return Search.INodeSaveables.GetAll();
        }
    }
}
