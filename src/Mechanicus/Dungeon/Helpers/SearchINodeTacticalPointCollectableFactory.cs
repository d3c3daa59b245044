using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The nodes holding tactical points.
    /// </summary>
    public static class SearchINodeTacticalPointCollectableFactory
    {
        /// <summary>
        /// Those in play that still hold points.
        /// </summary>
        public static List<INodeTacticalPointCollectable> GetAllCollectable()
        {
            return Search.INodeTacticalPointCollectables.FindAll(SearchINodeTacticalPointCollectableConstraints.CanBeCollected);
        }
    }
}
