namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Step working on one object, such as a node.
    /// </summary>
    public abstract class StepItem<T> : Step
    {
        protected T item;

        protected StepItem(T item)
        {
            this.item = item;
        }

        public override string ToString()
        {
            return base.ToString() + " item: " + item;
        }
    }
}
