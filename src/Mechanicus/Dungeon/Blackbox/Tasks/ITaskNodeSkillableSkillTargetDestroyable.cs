using Mechanicus.Dungeon.Helpers;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Skill task aimed at destroyable targets; each call adds one more target.
    /// </summary>
    public interface ITaskNodeSkillableSkillTargetDestroyable : ITaskNodeSkillableSkill
    {
        void AddTargetInfo(TargetDestroyableInfo targetDestroyableInfo);
    }
}
