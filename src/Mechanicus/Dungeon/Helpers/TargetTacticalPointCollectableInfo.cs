/*
 * Pairs a hacker with one tactical point holder it may collect from, as one result of the tactical
 * point search. SetResearcher returns the same instance, so the search can create, fill and add a
 * result in one expression.
 */
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// One tactical point holder a hacker can collect from.
    /// </summary>
    public class TargetTacticalPointCollectableInfo
    {
        private readonly INodeHacker source;
        private readonly INodeTacticalPointCollectable target;
        private ITargetResearcher researcher;

        public TargetTacticalPointCollectableInfo(INodeHacker source, INodeTacticalPointCollectable target)
        {
            this.source = source;
            this.target = target;
        }

        public INodeTacticalPointCollectable GetTarget()
        {
            return target;
        }

        /// <summary>
        /// Returns this so the call can be chained on the constructor.
        /// </summary>
        public TargetTacticalPointCollectableInfo SetResearcher(ITargetResearcher researcher)
        {
            this.researcher = researcher;
            return this;
        }
    }
}
