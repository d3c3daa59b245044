namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Sub task that can live beside other sub tasks of the same type.
    /// </summary>
    public interface ITaskSubMultiple : ITaskSub
    {
    }
}
