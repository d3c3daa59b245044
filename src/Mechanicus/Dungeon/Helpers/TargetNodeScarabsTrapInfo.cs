using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// One scarab trap a swarm of scarabs can feed, with the node that found it.
    /// </summary>
    public class TargetNodeScarabsTrapInfo
    {
        private readonly INodeSkillable source;
        private readonly NodeScarabsTrap target;
        private ITargetResearcher researcher;

        public TargetNodeScarabsTrapInfo(NodeScarabsTrap target) : this(null, target)
        {
        }

        public TargetNodeScarabsTrapInfo(INodeSkillable source, NodeScarabsTrap target)
        {
            this.source = source;
            this.target = target;
        }

        /// <summary>
        /// Null when the info was built without a searcher.
        /// </summary>
        public INodeSkillable GetSource()
        {
            return source;
        }

        public NodeScarabsTrap GetTarget()
        {
            return target;
        }

        public ITargetResearcher GetResearcher()
        {
            return researcher;
        }

        public TargetNodeScarabsTrapInfo SetResearcher(ITargetResearcher researcher)
        {
            this.researcher = researcher;
            return this;
        }
    }
}
