using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Runs its task on the unit after the buff is taken off it.
    /// </summary>
    public interface IBuffTriggerRemove
    {
        ITaskBuff GetTask();
    }
}
