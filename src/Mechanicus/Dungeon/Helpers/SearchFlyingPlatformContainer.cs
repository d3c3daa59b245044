using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The FlyingPlatform objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchFlyingPlatformContainer : SearchContainer<FlyingPlatform>
    {
    }
}
