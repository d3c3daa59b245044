using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The trigger areas of the battle room.
    /// </summary>
    public static class SearchIAreaTriggerFactory
    {
        public static List<IAreaTrigger> GetAll()
        {
            return Search.IAreaTriggers.GetAll();
        }
    }
}
