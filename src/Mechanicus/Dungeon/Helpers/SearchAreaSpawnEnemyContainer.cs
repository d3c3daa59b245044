using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The AreaSpawnEnemy objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchAreaSpawnEnemyContainer : SearchContainer<AreaSpawnEnemy>
    {
    }
}
