using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The NodeNecronProps objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchNodeNecronPropsContainer : SearchContainer<NodeNecronProps>
    {
    }
}
