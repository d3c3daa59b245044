/*
 * Builds localization parameters for canticle descriptions. A CanticleI2LocItem holds a term with
 * fixed and dynamic parameters. Once Initialize binds it to a Canticle, GetParams yields the fixed
 * parameters first and then asks each dynamic value to read a number from that canticle.
 * CanticleI2LocBuffPlayer subclasses take the first Mechanicus buff of a given type, and
 * CanticleI2LocTask subclasses take the OnExecute task if it has a given type. Each value found is
 * also written into valueUsedForPlural, which the item exposes for plural selection.
 */
using UnityEngine;
using ZenveVik.I2Localization;
using ZenveVik.Utils.I2Localization;
using System.Collections.Generic;
using System;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Saves;

namespace Mechanicus.Data.Canticles
{
    public class CanticleI2LocItem : ILocalizable
    {
        Canticle canticle;

        [SerializeField, I2LocTermsPopup] string term;
        [SerializeField]
        List<I2LocParamValue> termParams;
        [SerializeField]
        List<CanticleI2LocDynamicValue> dynamicParams;
        /// <summary>
        /// Passed by ref to every dynamic value. The one that last produced a value sets it, and a
        /// value that finds nothing leaves the earlier content in place.
        /// </summary>
        string valueUsedForPlural;

        public CanticleI2LocItem() { }

        public CanticleI2LocItem(string term, List<I2LocParamValue> termParams, List<CanticleI2LocDynamicValue> dynamicParams)
        {
            this.term = term;
            this.termParams = termParams;
            this.dynamicParams = dynamicParams;
        }

        /// <summary>
        /// A linked object that is not a Canticle leaves canticle null, and every dynamic value
        /// then returns a parameter that has a name but no value.
        /// </summary>
        void ILocalizable.Initialize(object linkedObject)
        {
            canticle = linkedObject as Canticle;
        }

        string ILocalizable.GetTerm()
        {
            return term;
        }

        /// <summary>
        /// Lazy: dynamic values run, and update valueUsedForPlural, only as the caller enumerates.
        /// The plural value is therefore final only after the whole sequence has been read. Null
        /// lists of either kind are skipped.
        /// </summary>
        IEnumerable<I2LocParamValue> ILocalizable.GetParams()
        {
            if (termParams != null)
            {
                foreach (var param in termParams)
                {
                    yield return param;
                }
            }

            if (dynamicParams != null)
            {
                foreach(var dynamicParam in dynamicParams)
                {
                    // Dynamic parameters follow all fixed ones, in list order, and each call may
                    // overwrite valueUsedForPlural.
                    yield return dynamicParam.GetDynamicParam(canticle, ref valueUsedForPlural);
                }
            }
        }

        /// <summary>
        /// Explicit interface property over the same field the dynamic values write, so callers can
        /// also read it or set it directly.
        /// </summary>
        string ILocalizable.ValueUseForPlural { get => valueUsedForPlural; set => valueUsedForPlural = value; }
    }

    [Serializable]
    public abstract class CanticleI2LocDynamicValue
    {
        /// <summary>
        /// The member name, through ToString, becomes the parameter name in the localized text; for
        /// example, HEAL gives the name "HEAL".
        /// </summary>
        public enum PARAM_NAME
        {
            DAMAGE,
            ARMOR,
            STRENGTH,
            DEXTERITY,
            RANGE,
            MOVEMENT_RANGE,
            COGNITION,
            ARMOR_PHYS,
            ARMOR_ENER,
            HEAL,
            ATTACK,
        }

        [SerializeField]
        protected PARAM_NAME paramName;

        public abstract I2LocParamValue GetDynamicParam(Canticle canticle, ref string valueUsedForPlural);

        /// <summary>
        /// Returns the same instance so the call can be chained after construction.
        /// </summary>
        public CanticleI2LocDynamicValue SetParamName(PARAM_NAME paramName)
        {
            this.paramName = paramName;
            return this;
        }
    }

    /// <summary>
    /// Reads its value from the first buff in the canticle's Mechanicus list that is a T or derives
    /// from T.
    /// </summary>
    public abstract class CanticleI2LocBuffPlayer<T> : CanticleI2LocDynamicValue where T: BuffPlayer
    {
        protected abstract string GetValue(T buff);

        public override I2LocParamValue GetDynamicParam(Canticle canticle, ref string valueUsedForPlural)
        {
            var I2Value = new I2LocParamValue()
            {
                Name = paramName.ToString(),
            };

            // Without a canticle, or without a matching buff below, the parameter is returned with
            // its name and no value set, and the plural value is left unchanged.
            if (canticle == null)
            {
                return I2Value;
            }

            T buff = null;
            // Only the Mechanicus list is searched here; the Necron list is never consulted.
            foreach(var b in canticle.GetBuffs(Faction.TYPE.MECHANICUS))
            {
                if(b is T)
                {
                    buff = b as T;
                    break;
                }
            }

            if (buff == null)
            {
                return I2Value;
            }

            I2Value.Value = GetValue(buff);
            // For example, if the first match is a BuffPlayerUpdateDamage whose GetAttributeValue
            // returns 2 and paramName is DAMAGE, the parameter becomes DAMAGE = "2" and the plural
            // value becomes "2".
            valueUsedForPlural = I2Value.Value;

            return I2Value;
        }
    }

    #region Buffs

    /// <summary>
    /// Each subclass below only chooses which field or getter of its buff type becomes the text;
    /// the lookup and the plural update happen in the base class.
    /// </summary>
    public class CanticleI2LocBuffPlayerBenedictionOfTheOmniscienceUpdateDamageEnergetic : CanticleI2LocBuffPlayer<BuffPlayerBenedictionOfTheOmniscienceUpdateDamageEnergetic>
    {
        protected override string GetValue(BuffPlayerBenedictionOfTheOmniscienceUpdateDamageEnergetic buff)
        {
            return buff.damageAdded.ToString();
        }
    }

    public class CanticleI2LocBuffPlayerCantOfTheCraftUpdateDamagePhysical : CanticleI2LocBuffPlayer<BuffPlayerCantOfTheCraftUpdateDamagePhysical>
    {
        protected override string GetValue(BuffPlayerCantOfTheCraftUpdateDamagePhysical buff)
        {
            return buff.damageAdded.ToString();
        }
    }

    public class CanticleI2LocBuffPlayerChantOfTheRemorslessFistBreakPhysicalArmor : CanticleI2LocBuffPlayer<BuffPlayerChantOfTheRemorslessFistBreakPhysicalArmor>
    {
        protected override string GetValue(BuffPlayerChantOfTheRemorslessFistBreakPhysicalArmor buff)
        {
            return buff.armorBreak.ToString();
        }
    }

    public class CanticleI2LocBuffPlayerCognitionPerTurn : CanticleI2LocBuffPlayer<BuffPlayerCognitionPerTurn>
    {
        protected override string GetValue(BuffPlayerCognitionPerTurn buff)
        {
            return buff.cognitionPerTurn.ToString();
        }
    }

    public class CanticleI2LocBuffPlayerIncantationOfTheIronSoulUpdateDamage : CanticleI2LocBuffPlayer<BuffPlayerIncantationOfTheIronSoulUpdateDamage>
    {
        protected override string GetValue(BuffPlayerIncantationOfTheIronSoulUpdateDamage buff)
        {
            return buff.damageAdded.ToString();
        }
    }

    public class CanticleI2LocBuffPlayerLitanyOfTheElectromancerIgnoreArmor : CanticleI2LocBuffPlayer<BuffPlayerLitanyOfTheElectromancerIgnoreArmor>
    {
        protected override string GetValue(BuffPlayerLitanyOfTheElectromancerIgnoreArmor buff)
        {
            return buff.nbAttack.ToString();
        }
    }

    public class CanticleI2LocBuffPlayerNoosphereDamageIncrease : CanticleI2LocBuffPlayer<BuffPlayerNoosphereDamageIncrease>
    {
        protected override string GetValue(BuffPlayerNoosphereDamageIncrease buff)
        {
            return buff.GetNbDamage().ToString();
        }
    }

    /// <summary>
    /// Bound to BuffPlayerReduceDamageEnergeticTaken, and reads that buff's GetAttributeValue.
    /// </summary>
    public class CanticleI2LocBuffPlayerReduceAllDamageTaken : CanticleI2LocBuffPlayer<BuffPlayerReduceDamageEnergeticTaken>
    {
        protected override string GetValue(BuffPlayerReduceDamageEnergeticTaken buff)
        {
            return buff.GetAttributeValue().ToString();
        }
    }

    public class CanticleI2LocBuffPlayerShroudpsalmBreakEnergyArmor : CanticleI2LocBuffPlayer<BuffPlayerShroudpsalmBreakEnergyArmor>
    {
        protected override string GetValue(BuffPlayerShroudpsalmBreakEnergyArmor buff)
        {
            return buff.armorBreak.ToString();
        }
    }

    public class CanticleI2LocBuffPlayerUpdateArmorEnergeticMax : CanticleI2LocBuffPlayer<BuffPlayerUpdateArmorEnergeticMax>
    {
        protected override string GetValue(BuffPlayerUpdateArmorEnergeticMax buff)
        {
            return buff.armorEnergical.ToString();
        }
    }

    public class CanticleI2LocBuffPlayerUpdateArmorPhysicalMax : CanticleI2LocBuffPlayer<BuffPlayerUpdateArmorPhysicalMax>
    {
        protected override string GetValue(BuffPlayerUpdateArmorPhysicalMax buff)
        {
            return buff.armorPhysical.ToString();
        }
    }

    public class CanticleI2LocBuffPlayerUpdateDamage : CanticleI2LocBuffPlayer<BuffPlayerUpdateDamage>
    {
        protected override string GetValue(BuffPlayerUpdateDamage buff)
        {
            return buff.GetAttributeValue().ToString();
        }
    }

    public class CanticleI2LocBuffPlayerUpdateMovement : CanticleI2LocBuffPlayer<BuffPlayerUpdateMovement>
    {
        protected override string GetValue(BuffPlayerUpdateMovement buff)
        {
            return buff.GetAttributeValue().ToString();
        }
    }

    public class CanticleI2LocBuffPlayerUpdateRange : CanticleI2LocBuffPlayer<BuffPlayerUpdateRange>
    {
        protected override string GetValue(BuffPlayerUpdateRange buff)
        {
            return buff.GetRange().ToString();
        }
    }

    #endregion
}

#region Tasks

/// <summary>
/// Works like the buff version, but its only source is the canticle's single OnExecute task, not a
/// list.
/// </summary>
public abstract class CanticleI2LocTask<T> : CanticleI2LocDynamicValue where T: TaskCanticleExecute
{
    public abstract string GetValue(T task);

    public override I2LocParamValue GetDynamicParam(Canticle canticle, ref string valueUsedForPlural)
    {
        var I2Value = new I2LocParamValue()
        {
            Name = paramName.ToString(),
        };

        if(canticle == null)
        {
            return I2Value;
        }

        // The as cast gives null when OnExecute is missing or is a different task type, and the
        // parameter is then returned with no value.
        var task = canticle.OnExecute as T;
        if(task == null)
        {
            return I2Value;
        }

        I2Value.Value = GetValue(task);
        // Overwrites the shared plural value. When several dynamic values find their source, the
        // last one enumerated decides the plural.
        valueUsedForPlural = I2Value.Value;

        return I2Value;
    }
}

public class CanticleI2LocTaskCognitionGain : CanticleI2LocTask<TaskCanticleExecuteCognitionGain> {
    public override string GetValue(TaskCanticleExecuteCognitionGain task)
    {
        return task.cognitionPoints.ToString();
    }
}

public class CanticleI2LocTaskHeal : CanticleI2LocTask<TaskCanticleExecuteHeal> {
    public override string GetValue(TaskCanticleExecuteHeal task)
    {
        return task.healPoints.ToString();
    }
}

public class CanticleI2LocTaskReduiceMachineSpirit : CanticleI2LocTask<TaskCanticleExecuteReduiceMachineSpirit> {
    public override string GetValue(TaskCanticleExecuteReduiceMachineSpirit task)
    {
        return task.reduiceMachineSpirit.ToString();
    }
}

#endregion
