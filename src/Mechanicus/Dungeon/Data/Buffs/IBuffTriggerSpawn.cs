using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Runs its task when the unit is spawned.
    /// </summary>
    public interface IBuffTriggerSpawn
    {
        ITaskBuff GetTask();
    }
}
