namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// A target of a valid side that lies outside the searched area.
    /// </summary>
    public class TargetUnavailableOutOfRange<TSource, TTarget> : ITargetUnavailable<TSource, TTarget>
    {
        /// <summary>
        /// Distance from the search origin to the target's centre.
        /// </summary>
        public readonly float distance;

        public TargetUnavailableOutOfRange(TSource source, TTarget target, float distance)
        {
            Source = source;
            Target = target;
            this.distance = distance;
        }

        public TSource Source { get; private set; }

        public TTarget Target { get; private set; }
    }
}
