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

        public INodeBuffable GetTarget()
        {
            return target;
        }

        public TargetBuffableInfo SetResearcher(ITargetResearcher researcher)
        {
            this.researcher = researcher;
            return this;
        }
    }
}
