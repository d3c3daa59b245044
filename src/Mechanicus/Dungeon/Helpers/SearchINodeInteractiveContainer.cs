using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The INodeInteractive objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchINodeInteractiveContainer : SearchContainer<INodeInteractive>
    {
    }
}
