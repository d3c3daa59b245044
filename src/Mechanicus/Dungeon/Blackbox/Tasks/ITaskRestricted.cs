namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// A task that is only run when CanExecute allows it.
    /// </summary>
    public interface ITaskRestricted : ITask
    {
        bool CanExecute();
    }
}
