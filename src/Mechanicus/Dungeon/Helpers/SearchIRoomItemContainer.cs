using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The IRoomItem objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchIRoomItemContainer : SearchContainer<IRoomItem>
    {
    }
}
