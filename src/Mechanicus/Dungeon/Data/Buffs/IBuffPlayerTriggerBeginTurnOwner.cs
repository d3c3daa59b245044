using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Player buff whose task runs at the start of each turn of the player holding it.
    /// </summary>
    public interface IBuffPlayerTriggerBeginTurnOwner
    {
        ITaskBuff GetTask();
    }
}
