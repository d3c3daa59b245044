using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using ZenveVik.Utils;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The field of a refractor shield: a circle around its bearer whose radius is read through
    /// a callback. It covers the bearer's own side and is not stopped by obstacles.
    /// </summary>
    public class TargetResearcherRefractorShield : ITargetResearcher
    {
        /// <summary>
        /// Above every obstacle level, so nothing blocks the field.
        /// </summary>
        private const int FOV_LEVEL_NONE = 5;

        private readonly AreaRangeCircle area;
        private readonly List<SkillBehaviourTargetInfoValue> values = new List<SkillBehaviourTargetInfoValue>();

        public TargetResearcherRefractorShield(Func<ValueRangeFloat, ValueRangeFloat> getRange)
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
