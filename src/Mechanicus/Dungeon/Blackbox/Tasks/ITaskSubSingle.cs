namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Sub task that replaces any other sub task of the same type when it starts.
    /// </summary>
    public interface ITaskSubSingle : ITaskSub
    {
    }
}
