using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The INodeControllable objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchINodeControllableContainer : SearchContainer<INodeControllable>
    {
    }
}
