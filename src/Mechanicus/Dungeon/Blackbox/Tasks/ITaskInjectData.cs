namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Task that rebuilds a node's view and links from the saved data just injected into it.
    /// </summary>
    public interface ITaskInjectData : ITask
    {
    }
}
