using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Runs its task at the start of the unit's turn while the unit is alive.
    /// </summary>
    public interface IBuffTriggerBeginTurnNotDead
    {
        ITaskBuff GetTask();
    }
}
