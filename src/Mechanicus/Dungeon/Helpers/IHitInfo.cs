using System.Collections.Generic;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Result of one hit (damage or repair) on one target: who hit whom, whether it landed, and
    /// how much each life value changes once kept within what the target can lose or gain.
    /// </summary>
    public interface IHitInfo
    {
        /// <summary>
        /// The source, the target and the damage entries the hit was built from.
        /// </summary>
        TargetDestroyableInfo GetInfo();

        bool HasHit();

        DamageConstant.HIT_TYPE GetHitType();

        /// <summary>
        /// Amount applied to each life value; a value the hit leaves unchanged has no entry.
        /// </summary>
        Dictionary<EntityLife.TYPE, int> GetClampedValues();
    }
}
