using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The NodeBarrierWall objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchNodeBarrierWallContainer : SearchContainer<NodeBarrierWall>
    {
    }
}
