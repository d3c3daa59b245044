using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using ZenveVik.Utils;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The noosphere around a techpriest: a circle whose radius is read through a callback, so it
    /// follows the techpriest's noosphere attribute. It reaches the techpriest's own side and
    /// sees through every obstacle.
    /// </summary>
    public class TargetResearcherNoosphere : ITargetResearcher
    {
        /// <summary>
        /// Above every obstacle level, so nothing blocks the noosphere.
        /// </summary>
        private const int FOV_LEVEL_NONE = 5;

        private readonly AreaRangeCircle area;
        private readonly List<SkillBehaviourTargetInfoValue> values = new List<SkillBehaviourTargetInfoValue>();

        public TargetResearcherNoosphere(Func<ValueRangeFloat, ValueRangeFloat> getRange)
        {
            area = new AreaRangeCircle();
            area.Initialize(getRange);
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
            return FOV_LEVEL_NONE;
        }

        public bool IsRelationValid(Faction.RELATION_TYPE relation)
        {
            return relation == Faction.RELATION_TYPE.SAME || relation == Faction.RELATION_TYPE.FRIEND;
        }
    }
}
