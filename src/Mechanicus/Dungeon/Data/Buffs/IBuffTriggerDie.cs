using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Runs its task when the unit dies.
    /// </summary>
    public interface IBuffTriggerDie
    {
        ITaskBuff GetTask();
    }
}
