using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The barrier walls of the battle room.
    /// </summary>
    public static class SearchNodeBarrierWallFactory
    {
        public static List<NodeBarrierWall> GetAll()
        {
            return Search.NodeBarrierWalls.GetAll();
        }
    }
}
