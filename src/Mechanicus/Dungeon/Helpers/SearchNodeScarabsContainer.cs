using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The NodeScarabs objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchNodeScarabsContainer : SearchContainer<NodeScarabs>
    {
    }
}
