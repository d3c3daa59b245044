using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Runs its task on the unit after each attack it makes.
    /// </summary>
    public interface IBuffTriggerAttack
    {
        ITaskBuff GetTask();
    }
}
