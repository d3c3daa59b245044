using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The NodeServoskull objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchNodeServoskullContainer : SearchContainer<NodeServoskull>
    {
    }
}
