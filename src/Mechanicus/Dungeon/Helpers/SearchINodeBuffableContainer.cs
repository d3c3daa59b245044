using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The INodeBuffable objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchINodeBuffableContainer : SearchContainer<INodeBuffable>
    {
    }
}
