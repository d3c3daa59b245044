using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Runs its task on the unit when a battle ends.
    /// </summary>
    public interface IBuffTriggerEndBattle
    {
        ITaskBuff GetTask();
    }
}
