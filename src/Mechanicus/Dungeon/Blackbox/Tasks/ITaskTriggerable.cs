namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Task a room runs at a given moment of its battle (once it is set up, after a load). It is
    /// reset before each run, so it fires again after a load even if it had fired before the save.
    /// </summary>
    public interface ITaskTriggerable : ITask
    {
    }
}
