using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Activation or deactivation task of an awakable node, built without the node and bound to it
    /// before it runs.
    /// </summary>
    public interface ITaskINodeAwakable : ITask
    {
        void SetINodeAwakable(INodeAwakable nodeAwakable);
    }
}
