using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Death of a destroyable node. Each node gives its own kind through
    /// INodeDestroyable.GetActionKill: the default one, or one that leaves a revivable body.
    /// </summary>
    public abstract class ActionINodeDestroyableKilled : ActionItem<INodeDestroyable>
    {
        protected ActionINodeDestroyableKilled(INodeDestroyable nodeDestroyable) : base(nodeDestroyable)
        {
        }
    }
}
