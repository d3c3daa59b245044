namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Action working on one object, such as a node.
    /// </summary>
    public abstract class ActionItem<T> : Action
    {
        protected T item;

        protected ActionItem(T item)
        {
            this.item = item;
        }

        public override string ToString()
        {
            return base.ToString() + " item: " + item;
        }
    }
}
