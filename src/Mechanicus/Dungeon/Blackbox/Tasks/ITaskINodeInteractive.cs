using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Task run when an interactive node is used; the node is bound before the task runs.
    /// </summary>
    public interface ITaskINodeInteractive : ITask
    {
        void SetINodeInteractive(INodeInteractive nodeInteractive);
    }
}
