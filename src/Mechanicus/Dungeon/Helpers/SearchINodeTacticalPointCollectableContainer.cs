using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The INodeTacticalPointCollectable objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchINodeTacticalPointCollectableContainer : SearchContainer<INodeTacticalPointCollectable>
    {
    }
}
