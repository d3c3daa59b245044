namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Base for tasks built around one item of type T. The item stays default when the
    /// parameterless constructor is used.
    /// </summary>
    public abstract class TaskItem<T> : Task
    {
        protected T item = default;

        protected TaskItem() : base() { }

        protected TaskItem(T item) : base()
        {
            this.item = item;
        }

        public override string ToString()
        {
            return GetType() + " item: " + item + "\ncreator:" + creator;
        }
    }
}
