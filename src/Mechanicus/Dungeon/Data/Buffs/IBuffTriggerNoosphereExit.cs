using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Runs its task when the unit leaves a noosphere.
    /// </summary>
    public interface IBuffTriggerNoosphereExit
    {
        ITaskBuff GetTask();
    }
}
