using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Task handed out by a buff trigger; the caller binds the buffed node and the buff before
    /// running it.
    /// </summary>
    public interface ITaskBuff : ITask
    {
        void SetNodeBuffable(INodeBuffable nodeBuffable);

        void SetBuff(Buff buff);
    }
}
