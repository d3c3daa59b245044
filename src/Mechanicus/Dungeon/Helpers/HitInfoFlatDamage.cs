using System.Collections.Generic;
using System.Text;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// A damaging hit on the target of a TargetDestroyableInfo. The outcome and the points are
    /// rolled once, when the hit is built:
    /// - a skill hit (damage taken from the researcher's values) can be dodged, with the target's
    ///   dodge chance, unless the source's damage of that kind is undodgeable; otherwise it is
    ///   critical with the source's critical chance. Its first damage entry gets the source's
    ///   damage bonus, and the source's piercing lets it ignore that many armour points;
    /// - a flat hit (entries set with OverrideDamages, e.g. a buff's damage per turn) and a hit a
    ///   unit deals to itself always land, never critical, with the points as given.
    /// Physical and energetic damage is first absorbed by the armour of the same kind, the rest
    /// goes to health. The clamped values are worked out against the target's life the first
    /// time they are asked for, and kept from then on, so every reader sees the same amounts.
    /// </summary>
    public class HitInfoFlatDamage : IHitInfo
    {
        // -------------------------------------------------------------------------------------------------------------
        // --- Constants

        /// <summary>
        /// A critical hit deals the top of each range plus this share of it, e.g. 4-6 gives 9.
        /// </summary>
        public const int CRITICAL_BONUS_PERCENT = 50;

        // -------------------------------------------------------------------------------------------------------------
        // --- Fields

        private readonly TargetDestroyableInfo info;

        private readonly DamageConstant.HIT_TYPE hitType;

        /// <summary>
        /// Points rolled per entry, in the order of the entries, before armour.
        /// </summary>
        private readonly List<KeyValuePair<DamageConstant.DAMAGE_TYPE, int>> rolledDamages = new List<KeyValuePair<DamageConstant.DAMAGE_TYPE, int>>();

        private readonly int piercing;

        private Dictionary<EntityLife.TYPE, int> clampedValues;

        private bool ignoreOtherBuff;

        // -------------------------------------------------------------------------------------------------------------
        // --- Initialization

        public HitInfoFlatDamage(TargetDestroyableInfo info)
        {
            this.info = info;

            if (info == null || info.GetTarget() == null)
            {
                hitType = DamageConstant.HIT_TYPE.NONE;
                return;
            }

            bool flat = IsFlat();
            hitType = flat ? DamageConstant.HIT_TYPE.HIT : RollHitType();
            if (!DamageConstant.HasHit(hitType))
            {
                return;
            }

            piercing = flat ? 0 : Mathf.Max(0, Mathf.RoundToInt(GetSourceValue<AttributePiercing>()));
            RollDamages(flat);
        }

        // -------------------------------------------------------------------------------------------------------------
        // --- IHitInfo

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
        /// Points lost by each life value, as positive amounts.
        /// </summary>
        public Dictionary<EntityLife.TYPE, int> GetClampedValues()
        {
            if (clampedValues == null)
            {
                clampedValues = ComputeClampedValues();
            }

            return clampedValues;
        }

        // -------------------------------------------------------------------------------------------------------------
        // --- Methods

        /// <summary>
        /// Keeps the buffs of the units involved from reacting to this hit, e.g. a buff's own
        /// damage that would otherwise trigger that buff again.
        /// </summary>
        public HitInfoFlatDamage SetIgnoreOtherBuff(bool value)
        {
            ignoreOtherBuff = value;
            return this;
        }

        private bool IsFlat()
        {
            if (info.HasOverrideDamages())
            {
                return true;
            }

            INodeSkillable source = info.GetSource();
            return source == null || ReferenceEquals(source, info.GetTarget());
        }

        private DamageConstant.HIT_TYPE RollHitType()
        {
            if (!IsUndodgeable())
            {
                float dodge = GetTargetValue<AttributeDodge>();
                if (dodge > 0f && Random.Range(0, 100) < dodge)
                {
                    return DamageConstant.HIT_TYPE.DODGE;
                }
            }

            float critical = GetSourceValue<AttributeCritical>();
            if (critical > 0f && Random.Range(0, 100) < critical)
            {
                return DamageConstant.HIT_TYPE.HIT_CRITICAL;
            }

            return DamageConstant.HIT_TYPE.HIT;
        }

        /// <summary>
        /// True when one of the damage kinds of the hit is undodgeable for the source.
        /// </summary>
        private bool IsUndodgeable()
        {
            foreach (IHitInfoDamage damage in info.GetDamages())
            {
                if (damage == null)
                {
                    continue;
                }

                switch (damage.GetDamageType())
                {
                    case DamageConstant.DAMAGE_TYPE.HEALTH_PHYSICAL:
                        if (GetSourceValue<AttributeDamagePhysicalUndodgeable>() > 0f)
                        {
                            return true;
                        }
                        break;
                    case DamageConstant.DAMAGE_TYPE.HEALTH_ENERGETIC:
                        if (GetSourceValue<AttributeDamageEnergeticUndodgeable>() > 0f)
                        {
                            return true;
                        }
                        break;
                }
            }

            return false;
        }

        private void RollDamages(bool flat)
        {
            bool critical = hitType == DamageConstant.HIT_TYPE.HIT_CRITICAL;
            // The source's damage bonus is added once per hit, to its first damaging entry.
            int bonus = flat ? 0 : Mathf.RoundToInt(GetSourceValue<AttributeDamage>());

            foreach (IHitInfoDamage damage in info.GetDamages())
            {
                if (damage == null || damage.GetDamageType() == DamageConstant.DAMAGE_TYPE.NONE)
                {
                    continue;
                }

                int amount;
                if (critical)
                {
                    int top = damage.RollMax();
                    amount = top + Mathf.CeilToInt(top * CRITICAL_BONUS_PERCENT / 100f);
                }
                else
                {
                    amount = damage.Roll();
                }

                amount += bonus;
                bonus = 0;
                amount += GetReceivedModifier(damage.GetDamageType());

                rolledDamages.Add(new KeyValuePair<DamageConstant.DAMAGE_TYPE, int>(damage.GetDamageType(), Mathf.Max(0, amount)));
            }
        }

        /// <summary>
        /// What the target's own attributes add to or take from damage of that kind.
        /// </summary>
        private int GetReceivedModifier(DamageConstant.DAMAGE_TYPE damageType)
        {
            switch (damageType)
            {
                case DamageConstant.DAMAGE_TYPE.HEALTH_PHYSICAL:
                    return Mathf.RoundToInt(GetTargetValue<AttributeReceiveDamagePhysicalIncrease>() - GetTargetValue<AttributeReceiveDamagePhysicalDecrease>());
                case DamageConstant.DAMAGE_TYPE.HEALTH_ENERGETIC:
                    return Mathf.RoundToInt(GetTargetValue<AttributeReceiveDamageEnergeticIncrease>() - GetTargetValue<AttributeReceiveDamageEnergeticDecrease>());
            }

            return 0;
        }

        /// <summary>
        /// Goes through the entries in order on a copy of the target's current values, so a
        /// second entry meets the armour the first one left.
        /// </summary>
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

            Dictionary<EntityLife.TYPE, int> currents = new Dictionary<EntityLife.TYPE, int>();
            foreach (EntityLife.TYPE type in System.Enum.GetValues(typeof(EntityLife.TYPE)))
            {
                currents[type] = life.Get(type);
            }

            foreach (KeyValuePair<DamageConstant.DAMAGE_TYPE, int> damage in rolledDamages)
            {
                int amount = damage.Value;

                EntityLife.TYPE? armor = DamageConstant.GetArmor(damage.Key);
                if (armor.HasValue)
                {
                    int available = Mathf.Max(0, currents[armor.Value] - piercing);
                    int absorbed = Mathf.Min(amount, available);
                    Lose(values, currents, armor.Value, absorbed);
                    amount -= absorbed;
                }

                Lose(values, currents, EntityLife.TYPE.HEALTH, Mathf.Min(amount, currents[EntityLife.TYPE.HEALTH]));
            }

            return values;
        }

        private static void Lose(Dictionary<EntityLife.TYPE, int> values, Dictionary<EntityLife.TYPE, int> currents, EntityLife.TYPE type, int amount)
        {
            if (amount <= 0)
            {
                return;
            }

            currents[type] -= amount;
            int lost;
            values.TryGetValue(type, out lost);
            values[type] = lost + amount;
        }

        private float GetSourceValue<T>() where T : Attribute
        {
            INodeSkillable source = info.GetSource();
            if (source == null || source.GetAttributes() == null)
            {
                return 0f;
            }

            return source.GetAttributes().GetValue<T>();
        }

        private float GetTargetValue<T>() where T : Attribute
        {
            IAttributable target = info.GetTarget() as IAttributable;
            if (target == null || target.GetAttributes() == null)
            {
                return 0f;
            }

            return target.GetAttributes().GetValue<T>();
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder("HitInfoFlatDamage(");
            builder.Append(hitType);
            foreach (KeyValuePair<DamageConstant.DAMAGE_TYPE, int> damage in rolledDamages)
            {
                builder.Append(" ").Append(damage.Value).Append(" ").Append(damage.Key);
            }

            return builder.Append(")").ToString();
        }
    }
}
