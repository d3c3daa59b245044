using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The NodeScarabsTrap objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchNodeScarabsTrapContainer : SearchContainer<NodeScarabsTrap>
    {
    }
}
