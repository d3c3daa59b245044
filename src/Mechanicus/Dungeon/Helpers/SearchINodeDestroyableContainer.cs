using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The INodeDestroyable objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchINodeDestroyableContainer : SearchContainer<INodeDestroyable>
    {
    }
}
