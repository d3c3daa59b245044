using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Buff task run when the buffed node kills; the target is the node that was killed.
    /// </summary>
    public interface ITaskBuffKill : ITaskBuff
    {
        void SetTarget(INode node);
    }
}
