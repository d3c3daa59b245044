using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The INodeContainer objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchINodeContainerContainer : SearchContainer<INodeContainer>
    {
    }
}
