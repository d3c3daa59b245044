namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Marks a task that runs to its end in one go, without becoming the current task of the
    /// blackbox.
    /// </summary>
    public interface ITaskInstant : ITask
    {
    }
}
