using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Runs its task when the unit kills another one.
    /// </summary>
    public interface IBuffTriggerKill
    {
        ITaskBuffKill GetTask();
    }
}
