using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The LivingMetal objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchLivingMetalContainer : SearchContainer<LivingMetal>
    {
    }
}
