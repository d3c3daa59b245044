namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Aiming phase of a skill: previews it and waits for the player to confirm.
    /// </summary>
    public interface ITaskNodeSkillablePrepare : ITaskNodeSkillable
    {
    }
}
