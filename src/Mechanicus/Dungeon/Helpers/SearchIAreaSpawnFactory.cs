using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The spawn areas of the battle room.
    /// </summary>
    public static class SearchIAreaSpawnFactory
    {
        public static List<IAreaSpawn> GetAll()
        {
            return Search.IAreaSpawns.GetAll();
        }
    }
}
