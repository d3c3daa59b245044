using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Runs its task when the unit enters a noosphere.
    /// </summary>
    public interface IBuffTriggerNoosphereEnter
    {
        ITaskBuff GetTask();
    }
}
