namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Writes a node's extra state into its data right before a save. Not run by the blackbox:
    /// Save works at once.
    /// </summary>
    public interface ITaskSaveData
    {
        void Save();
    }
}
