using Mechanicus.Dungeon.Helpers;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Skill task aimed at targets whose tactical points can be collected; each call adds one more
    /// target.
    /// </summary>
    public interface ITaskNodeSkillableSkillTargetCollectable : ITaskNodeSkillableSkill
    {
        void AddTargetInfo(TargetTacticalPointCollectableInfo targetCollectableInfo);
    }
}
