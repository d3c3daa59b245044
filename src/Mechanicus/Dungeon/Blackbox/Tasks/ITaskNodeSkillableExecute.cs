namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Execute phase of a skill: applies it and spends its costs.
    /// </summary>
    public interface ITaskNodeSkillableExecute : ITaskNodeSkillable
    {
    }
}
