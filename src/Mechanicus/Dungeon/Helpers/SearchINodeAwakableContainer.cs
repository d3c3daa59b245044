using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The INodeAwakable objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchINodeAwakableContainer : SearchContainer<INodeAwakable>
    {
    }
}
