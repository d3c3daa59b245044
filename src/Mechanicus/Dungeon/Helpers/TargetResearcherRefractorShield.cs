using System;
using ZenveVik.Utils;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The field of a refractor shield: a circle around its bearer whose radius is read through
    /// a callback. Like the noosphere, it covers the bearer's own side and is not stopped by
    /// obstacles.
    /// </summary>
    public class TargetResearcherRefractorShield : TargetResearcherNoosphere
    {
        public TargetResearcherRefractorShield(Func<ValueRangeFloat, ValueRangeFloat> getRange) : base(getRange)
        {
        }
    }
}
