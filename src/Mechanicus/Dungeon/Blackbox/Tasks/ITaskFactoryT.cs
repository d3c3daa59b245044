namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Typed factory; the untyped GetTask of ITaskFactory returns the same task.
    /// </summary>
    public interface ITaskFactory<T> : ITaskFactory where T : Task
    {
        new T GetTask();
    }
}
