using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The NodeThrone objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchNodeThroneContainer : SearchContainer<NodeThrone>
    {
    }
}
