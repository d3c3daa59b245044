using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The items of the battle room.
    /// </summary>
    public static class SearchIRoomItemFactory
    {
        public static List<IRoomItem> GetAll()
        {
            return Search.IRoomItems.GetAll();
        }
    }
}
