using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The Node objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchNodeContainer : SearchContainer<Node>
    {
    }
}
