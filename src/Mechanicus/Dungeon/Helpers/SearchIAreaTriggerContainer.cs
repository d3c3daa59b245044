using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The IAreaTrigger objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchIAreaTriggerContainer : SearchContainer<IAreaTrigger>
    {
    }
}
