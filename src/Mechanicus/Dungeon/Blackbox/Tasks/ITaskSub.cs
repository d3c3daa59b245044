namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// A task kept alive beside the main task; the blackbox groups them by type so they can be
    /// activated, deactivated or looked up together.
    /// </summary>
    public interface ITaskSub : ITaskActive
    {
        TaskConfig.SUBTASK_TYPE GetSubTaskType();
    }
}
