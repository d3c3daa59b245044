using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// One unit found by a search for buff targets, with the researcher that found it.
    /// </summary>
    public class TargetBuffableInfo
    {
        private readonly INodeSkillable source;
        private readonly INodeBuffable target;
        private ITargetResearcher researcher;

        public TargetBuffableInfo(INodeBuffable target) : this(null, target)
        {
        }

        public TargetBuffableInfo(INodeSkillable source, INodeBuffable target)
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

        public INodeBuffable GetTarget()
        {
            return target;
        }

        public ITargetResearcher GetResearcher()
        {
            return researcher;
        }

        public TargetBuffableInfo SetResearcher(ITargetResearcher researcher)
        {
            this.researcher = researcher;
            return this;
        }
    }
}
