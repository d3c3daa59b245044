using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Runs its task at the end of a full round while the unit is alive.
    /// </summary>
    public interface IBuffTriggerEndFullTurnNotDead
    {
        ITaskBuff GetTask();

        /// <summary>
        /// The buff the task is bound to: the implementing buff itself.
        /// </summary>
        Buff GetBuff()
        {
            return this as Buff;
        }
    }
}
