using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The INodeNoospherable objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchINodeNoospherableContainer : SearchContainer<INodeNoospherable>
    {
    }
}
