using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The NodeBarrier objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchNodeBarrierContainer : SearchContainer<NodeBarrier>
    {
    }
}
