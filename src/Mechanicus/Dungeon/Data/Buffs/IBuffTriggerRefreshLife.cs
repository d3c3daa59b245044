using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Runs its task each time the unit's life changes, so values read from life are refreshed.
    /// </summary>
    public interface IBuffTriggerRefreshLife
    {
        ITaskBuff GetTask();
    }
}
