using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Removal of a dead node's body from the board. Each node gives its own kind through
    /// INodeDestroyable.GetActionDisintegrate.
    /// </summary>
    public abstract class ActionINodeDestroyableDisintegrate : ActionItem<INodeDestroyable>
    {
        protected ActionINodeDestroyableDisintegrate(INodeDestroyable nodeDestroyable) : base(nodeDestroyable)
        {
        }
    }
}
