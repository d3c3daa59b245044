using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.UI
{
    /// <summary>
    /// A skill button bound to the unit that uses the skill.
    /// </summary>
    public interface IBtnSkill
    {
        void Initialize(INodeSkillable nodeSkillable, ISkill skillExecutable);
    }
}
