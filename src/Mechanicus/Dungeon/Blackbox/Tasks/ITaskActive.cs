namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// A task that listens to input while it is the active one: Activate subscribes its handlers
    /// and Deactivate must remove every one of them.
    /// </summary>
    public interface ITaskActive : ITask
    {
        void Activate();

        void Deactivate();
    }
}
