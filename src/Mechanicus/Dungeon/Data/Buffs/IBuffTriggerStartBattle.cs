using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Runs its task on the unit when a battle starts.
    /// </summary>
    public interface IBuffTriggerStartBattle
    {
        ITaskBuff GetTask();
    }
}
