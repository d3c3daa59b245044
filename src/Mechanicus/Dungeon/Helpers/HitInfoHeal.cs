using System.Collections.Generic;
using System.Text;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// A repair of the target of a TargetDestroyableInfo. It always lands and is never critical;
    /// each entry restores its points to health (HEALTH) or to the armour of its kind (physical,
    /// energetic), rolled once when the repair is built. The clamped values keep only what the
    /// target can still take back below its maxima, worked out the first time they are asked
    /// for: a full unit gets no entry at all.
    /// </summary>
    public class HitInfoHeal : IHitInfo
    {
        private readonly TargetDestroyableInfo info;

        private readonly DamageConstant.HIT_TYPE hitType;

        private readonly List<KeyValuePair<EntityLife.TYPE, int>> rolledHeals = new List<KeyValuePair<EntityLife.TYPE, int>>();

        private Dictionary<EntityLife.TYPE, int> clampedValues;

        public HitInfoHeal(TargetDestroyableInfo info)
        {
            this.info = info;

            if (info == null || info.GetTarget() == null)
            {
                hitType = DamageConstant.HIT_TYPE.NONE;
                return;
            }

            hitType = DamageConstant.HIT_TYPE.HIT;
            foreach (IHitInfoDamage damage in info.GetDamages())
            {
                if (damage == null || damage.GetDamageType() == DamageConstant.DAMAGE_TYPE.NONE)
                {
                    continue;
                }

                EntityLife.TYPE? armor = DamageConstant.GetArmor(damage.GetDamageType());
                EntityLife.TYPE type = armor.HasValue ? armor.Value : EntityLife.TYPE.HEALTH;
                rolledHeals.Add(new KeyValuePair<EntityLife.TYPE, int>(type, Mathf.Max(0, damage.Roll())));
            }
        }

        public TargetDestroyableInfo GetInfo()
        {
            return info;
        }

        public bool HasHit()
        {
            return DamageConstant.HasHit(hitType);
        }

        public DamageConstant.HIT_TYPE GetHitType()
        {
            return hitType;
        }

        /// <summary>
        /// Points given back to each life value, as positive amounts.
        /// </summary>
        public Dictionary<EntityLife.TYPE, int> GetClampedValues()
        {
            if (clampedValues == null)
            {
                clampedValues = ComputeClampedValues();
            }

            return clampedValues;
        }

        private Dictionary<EntityLife.TYPE, int> ComputeClampedValues()
        {
            Dictionary<EntityLife.TYPE, int> values = new Dictionary<EntityLife.TYPE, int>();
            if (!HasHit())
            {
                return values;
            }

            EntityLife life = info.GetTarget().GetLife();
            if (life == null)
            {
                return values;
            }

            foreach (KeyValuePair<EntityLife.TYPE, int> heal in rolledHeals)
            {
                int given;
                values.TryGetValue(heal.Key, out given);
                int room = life.GetMax(heal.Key) - life.Get(heal.Key) - given;
                int amount = Mathf.Min(heal.Value, room);
                if (amount > 0)
                {
                    values[heal.Key] = given + amount;
                }
            }

            return values;
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder("HitInfoHeal(");
            foreach (KeyValuePair<EntityLife.TYPE, int> heal in rolledHeals)
            {
                builder.Append(" ").Append(heal.Value).Append(" ").Append(heal.Key);
            }

            return builder.Append(")").ToString();
        }
    }
}
