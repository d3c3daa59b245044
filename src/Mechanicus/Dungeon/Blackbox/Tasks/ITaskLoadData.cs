namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Task that sets a node up again after a saved battle was loaded.
    /// </summary>
    public interface ITaskLoadData : ITask
    {
    }
}
