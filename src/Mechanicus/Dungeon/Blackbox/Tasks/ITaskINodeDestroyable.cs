using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Task of a destroyable node (its own disintegration), bound to the node before it runs.
    /// </summary>
    public interface ITaskINodeDestroyable : ITask
    {
        void SetINodeDestroyable(INodeDestroyable nodeDestroyable);
    }
}
