using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Runs its task at the start of the unit's turn while the unit is dead.
    /// </summary>
    public interface IBuffTriggerBeginTurnDead
    {
        ITaskBuff GetTask();
    }
}
