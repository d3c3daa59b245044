using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The INodeSkillable objects in play, reset through Search.Clean and Search.Clear.
    /// </summary>
    public class SearchINodeSkillableContainer : SearchContainer<INodeSkillable>
    {
    }
}
