using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Runs its task when the unit is hit.
    /// </summary>
    public interface IBuffTriggerHit
    {
        ITaskBuffHit GetTask();
    }
}
