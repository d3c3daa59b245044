using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The necron props of the battle room.
    /// </summary>
    public static class SearchNodeNecronPropsFactory
    {
        /// <summary>
        /// The props nobody has scanned yet.
        /// </summary>
        public static List<NodeNecronProps> GetAllNotScanned()
        {
            return Search.NodeNecronProps.FindAll(nodeNecronProps => !nodeNecronProps.IsScanned());
        }
    }
}
