namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Skill task of a skillable node, prepare or execute.
    /// </summary>
    public interface ITaskNodeSkillableSkill : ITaskNodeSkillable
    {
    }
}
