namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// A target of a valid side that lies outside the searched area.
    /// </summary>
    public class TargetUnavailableOutOfRange<TSource, TTarget> : ITargetUnavailable<TSource, TTarget>
    {
        public TargetUnavailableOutOfRange(TSource source, TTarget target, float distance)
        {
            Target = target;
        }

        public TTarget Target { get; private set; }
    }
}
