using UnityEngine;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// A target inside the area whose view from the searcher is blocked by an obstacle; hit is
    /// where the line from startPosition to endPosition meets it.
    /// </summary>
    public class TargetUnavailableNoLineOfSight<TSource, TTarget> : ITargetUnavailable<TSource, TTarget>
    {
        public readonly Vector3 startPosition;

        public readonly Vector3 endPosition;

        public readonly RaycastHit hit;

        public TargetUnavailableNoLineOfSight(TSource source, TTarget target, Vector3 startPosition, Vector3 endPosition, RaycastHit hit)
        {
            Target = target;
            this.startPosition = startPosition;
            this.endPosition = endPosition;
            this.hit = hit;
        }

        public TTarget Target { get; private set; }
    }
}
