using Mechanicus.Dungeon.Entities;

// ReSharper disable once CheckNamespace

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Shared base for starting a unit's turn; subclasses choose human or AI control.
    /// </summary>
    public abstract class TaskBattleTurnPlay : Task
    {
    }
}
