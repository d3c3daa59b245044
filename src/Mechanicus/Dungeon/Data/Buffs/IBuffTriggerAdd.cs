using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Runs its task on the unit when the buff is added to it; a null task runs nothing.
    /// </summary>
    public interface IBuffTriggerAdd
    {
        ITaskBuff GetTask();
    }
}
