using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using ZenveVik.Utils;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// A plain circle around the searcher, of radius 1 unless told otherwise, reaching every
    /// side. Obstacles block it unless it sees through them.
    /// </summary>
    public class TargetResearcherCircle : ITargetResearcher
    {
        /// <summary>
        /// Above every obstacle level, so nothing blocks the search.
        /// </summary>
        private const int FOV_LEVEL_NONE = 5;

        /// <summary>
        /// Every obstacle blocks the search.
        /// </summary>
        private const int FOV_LEVEL_ALL = 0;

        private readonly AreaRangeCircle area;
        private readonly bool seeThroughObstacles;
        private readonly List<SkillBehaviourTargetInfoValue> values = new List<SkillBehaviourTargetInfoValue>();

        public TargetResearcherCircle(bool seeThroughObstacles) : this(seeThroughObstacles, 1f)
        {
        }

        public TargetResearcherCircle(bool seeThroughObstacles, float radius)
        {
            this.seeThroughObstacles = seeThroughObstacles;
            area = new AreaRangeCircle();
            area.SetRange(new ValueRangeFloat(0f, radius));
        }

        public AreaRange GetAreaRange()
        {
            return area;
        }

        public List<SkillBehaviourTargetInfoValue> GetValues()
        {
            return values;
        }

        public int GetFovLevel()
        {
            return seeThroughObstacles ? FOV_LEVEL_NONE : FOV_LEVEL_ALL;
        }

        public bool IsRelationValid(Faction.RELATION_TYPE relation)
        {
            return true;
        }
    }
}
