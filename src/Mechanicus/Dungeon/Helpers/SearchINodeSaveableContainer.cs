using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The INodeSaveable objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchINodeSaveableContainer : SearchContainer<INodeSaveable>
    {
    }
}
