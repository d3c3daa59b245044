using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The IPlatform objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchIPlatformContainer : SearchContainer<IPlatform>
    {
    }
}
