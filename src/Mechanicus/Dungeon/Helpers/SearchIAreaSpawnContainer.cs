using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The IAreaSpawn objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchIAreaSpawnContainer : SearchContainer<IAreaSpawn>
    {
    }
}
