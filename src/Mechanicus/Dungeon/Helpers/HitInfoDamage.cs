using Mechanicus.Data.Constants;
using UnityEngine;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// A damage entry from min to max points of one kind; a range of 3 to 3 always deals 3.
    /// Fractional bounds are rounded to whole points, and a max below min counts as min.
    /// </summary>
    public class HitInfoDamage : IHitInfoDamage
    {
        private readonly float min;
        private readonly float max;
        private readonly DamageConstant.DAMAGE_TYPE damageType;

        public HitInfoDamage(float min, float max, DamageConstant.DAMAGE_TYPE damageType)
        {
            this.min = min;
            this.max = max;
            this.damageType = damageType;
        }

        public DamageConstant.DAMAGE_TYPE GetDamageType()
        {
            return damageType;
        }

        public int Roll()
        {
            int low = Mathf.Max(0, Mathf.RoundToInt(min));
            int high = Mathf.Max(low, Mathf.RoundToInt(max));
            // The integer range excludes its upper bound, hence the + 1.
            return Random.Range(low, high + 1);
        }

        public int RollMax()
        {
            int low = Mathf.Max(0, Mathf.RoundToInt(min));
            return Mathf.Max(low, Mathf.RoundToInt(max));
        }

        public override string ToString()
        {
            return "HitInfoDamage(" + min + "-" + max + " " + damageType + ")";
        }
    }
}
