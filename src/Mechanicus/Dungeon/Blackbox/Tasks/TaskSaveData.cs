namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Base for node save tasks. Subclasses fill the save data in Setup.
    /// </summary>
    public abstract class TaskSaveData<T> : ITaskSaveData
    {
        protected T item;

        protected TaskSaveData(T obj)
        {
            item = obj;
        }

        public void Save()
        {
            // A null item makes Save do nothing, so Setup may assume the item is not null.
            if (item == null)
                return;

            Setup();
        }

        protected abstract void Setup();
    }
}
