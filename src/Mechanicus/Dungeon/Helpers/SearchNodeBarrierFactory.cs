using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The barriers of the battle room.
    /// </summary>
    public static class SearchNodeBarrierFactory
    {
        public static List<NodeBarrier> GetAll()
        {
            return Search.NodeBarriers.GetAll();
        }
    }
}
