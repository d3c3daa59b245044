using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Buff task run when the buffed node is hit; the source is the node that hit it.
    /// </summary>
    public interface ITaskBuffHit : ITaskBuff
    {
        void SetSource(INode node);
    }
}
