/*
 * Builds localized buff text parameters. A BuffI2LocItem holds a term, fixed parameters and
 * dynamic value entries. After Initialize links it to a buff, GetParams yields the fixed
 * parameters first and then one parameter per dynamic entry, computed from that buff. Each dynamic
 * entry is a BuffI2LocDynamicValue tagged with a PARAM_NAME: BuffI2LocBuff<T> subclasses read one
 * field of a specific buff type, and BuffI2LocAttributeModifier<T> subclasses read the raw value
 * of a modifier attribute. Every entry also writes its text into a shared plural-selection string,
 * so the item ends up exposing the last value it produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenveVik.I2Localization;
using ZenveVik.Utils.I2Localization;
using JetBrains.Annotations;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine.Serialization;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Links one localization term to a buff and supplies its parameters; the buff comes from
    /// Initialize, not from serialization.
    /// </summary>
    public class BuffI2LocItem : ILocalizable
    {
        // -------------------------------------------------------------------------------------------------------------
        // --- Fields

        private Buff                            buff;
        
        /// <summary>
        /// The localization term key, returned unchanged by GetTerm.
        /// </summary>
        [SerializeField, I2LocTermsPopup]
        private string                          term = default;
        
        /// <summary>
        /// Parameters with fixed values, yielded before any dynamic ones; this may be null.
        /// </summary>
        [SerializeField]
        private List<I2LocParamValue>           termParams = default;

        /// <summary>
        /// Entries that compute a parameter from the linked buff, evaluated in list order; this may
        /// be null.
        /// </summary>
        [SerializeField]
        private List<BuffI2LocDynamicValue>     dynamicParams = default;
        
        /// <summary>
        /// Holds the text of the most recently computed dynamic parameter. It is overwritten by
        /// reference during GetParams and can also be set from outside through ValueUseForPlural.
        /// </summary>
        private string                          valueUsedForPlural;


        // -------------------------------------------------------------------------------------------------------------
        // --- Initialization

        public BuffI2LocItem()
        {
        }

        /// <summary>
        /// Builds an item in code with the same three pieces that are otherwise set in the
        /// inspector.
        /// </summary>
        public BuffI2LocItem(string term, List<I2LocParamValue> termParams, List<BuffI2LocDynamicValue> dynamicParams)
        {
            this.term = term;
            this.termParams = termParams;
            this.dynamicParams = dynamicParams;
        }

        // -------------------------------------------------------------------------------------------------------------
        // --- Methods

        void ILocalizable.Initialize(object linkedObject)
        {
            // A linked object that is not a Buff leaves the buff null; dynamic entries then return
            // parameters that carry only a name.
            this.buff = linkedObject as Buff;
        }

        string ILocalizable.GetTerm()
        {
            return this.term;
        }

        /// <summary>
        /// This is a lazy iterator: nothing is computed, and valueUsedForPlural does not change,
        /// until the caller enumerates it.
        /// </summary>
        IEnumerable<I2LocParamValue> ILocalizable.GetParams()
        {
            if (this.termParams != null)
            {
                foreach (I2LocParamValue param in this.termParams)
                {
                    yield return param;
                }
            }

            if (this.dynamicParams != null)
            {
                foreach (BuffI2LocDynamicValue dynamicParam in this.dynamicParams)
                {
                    // Each entry may overwrite valueUsedForPlural, so after a full enumeration it
                    // holds the value from the last dynamic entry that wrote one.
                    yield return dynamicParam.GetDynamicParam(this.buff, ref this.valueUsedForPlural);    
                }
                
            }
        } 


        /// <summary>
        /// Reading this before GetParams has been fully enumerated returns the value from an
        /// earlier run or an explicit set.
        /// </summary>
        string ILocalizable.ValueUseForPlural
        {
            get
            {
                return this.valueUsedForPlural;
            }
            set
            {
                this.valueUsedForPlural = value;
            }
        }
    }

    #region Attributes

    /// <summary>
    /// Shows the raw AttributeCritical modifier value; the float is formatted with ToString, so 15f
    /// becomes "15" and 1.5f becomes "1.5" under the current culture.
    /// </summary>
    public class BuffI2LocAttributeCritical : BuffI2LocAttributeModifier<AttributeCritical>
    {
        #region METHODS

        protected override void SetData(Buff buff, float value, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value = value.ToString();
            valueUsedForPlural = data.Value;
        }

        #endregion
    }


    /// <summary>
    /// Shows the raw AttributeDamage modifier value, formatted the same way as the critical entry.
    /// </summary>
    public class BuffI2LocAttributeDamage : BuffI2LocAttributeModifier<AttributeDamage>
    {
        #region METHODS

        protected override void SetData(Buff buff, float value, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value = value.ToString();
            valueUsedForPlural = data.Value;
        }

        #endregion
    }

    /// <summary>
    /// Shows the raw AttributeMovementRangeMax modifier value, formatted the same way as the
    /// critical entry.
    /// </summary>
    public class BuffI2LocAttributeMovementRangeMax : BuffI2LocAttributeModifier<AttributeMovementRangeMax>
    {
        #region METHODS

        protected override void SetData(Buff buff, float value, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value = value.ToString();
            valueUsedForPlural = data.Value;
        }

        #endregion
    }

    #endregion

    #region Buffs

    #region Necron

    #region BuffAcid

    
    
    /// <summary>
    /// Fills the parameter with the acid buff's per-turn damage.
    /// </summary>
    public class BuffI2LocBuffAcidDamage : BuffI2LocBuff<BuffAcid>
    {
        #region METHODS

        protected override void SetData(BuffAcid buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.damagePerTurn.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }

    #endregion

    #region BuffAggro

    

    /// <summary>
    /// Shows the energy armor amount of BuffAggro; the entry below reads the physical amount of the
    /// same buff, so one term can use both under different parameter names.
    /// </summary>
    public class BuffI2LocBuffAggroArmorEner : BuffI2LocBuff<BuffAggro>
    {
        #region METHODS

        protected override void SetData(BuffAggro buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.armorEnergic.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }

    /// <summary>
    /// Shows the physical armor amount of BuffAggro.
    /// </summary>
    public class BuffI2LocBuffAggroArmorPhys : BuffI2LocBuff<BuffAggro>
    {
        #region METHODS

        protected override void SetData(BuffAggro buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.armorPhysical.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }

    public class BuffI2LocBuffAggroRange : BuffI2LocBuff<BuffAggro>
    {
        #region METHODS

        protected override void SetData(BuffAggro buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            // Uses the maximum of the range taken from the buff's area.
            data.Value                          = buff.GetArea().GetRange().Max.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }

    #endregion
    
    #region BuffBurn

    
    
    /// <summary>
    /// Shows the per-turn damage of BuffBurn.
    /// </summary>
    public class BuffI2LocBuffBurnDamage : BuffI2LocBuff<BuffBurn>
    {
        #region METHODS

        protected override void SetData(BuffBurn buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.damagePerTurn.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }
    #endregion
    
    #region BuffCritical

    /// <summary>
    /// Shows the first AttributeCritical among the buff's modifiers, truncated to an integer, so
    /// 12.7 becomes "12".
    /// </summary>
    public class BuffI2LocBuffCritical : BuffI2LocBuff<BuffCritical>
    {
        #region METHODS

        protected override void SetData(BuffCritical buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            var critsModifier = buff.GetModifiers().FilterCast<AttributeCritical>();
            // If the filtered sequence is null or has no element, the parameter and plural value
            // are both set to an empty string.
            if (critsModifier == null)
            {
                data.Value              = string.Empty;
                valueUsedForPlural      = data.Value;
                return;
            }

            AttributeCritical crit      = critsModifier.FirstOrDefault();
            if (crit == null)
            {
                data.Value              = string.Empty;
                valueUsedForPlural      = data.Value;
                return;
            }

            // Unlike the attribute-modifier entries, this reads GetValue rather than GetRawValue
            // and casts the result to int.
            data.Value                  = ((int)crit.GetValue()).ToString();
            valueUsedForPlural          = data.Value;
        }

        #endregion
    }

    #endregion

    #region BuffDefensiveMatrix

    

    /// <summary>
    /// Shows the dodge percent of BuffDefensiveMatrix as the number only.
    /// </summary>
    public class BuffI2LocBuffDefensiveMatrix : BuffI2LocBuff<BuffDefensiveMatrix>
    {
        #region METHODS

        protected override void SetData(BuffDefensiveMatrix buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.dodgePercent.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }
    #endregion
    #endregion

    #region Mechanicus

    #region BuffEnergyDamage

    

    /// <summary>
    /// Shows the damage added by BuffEnergyDamage.
    /// </summary>
    public class BuffI2LocBuffEnergyDamage : BuffI2LocBuff<BuffEnergyDamage>
    {
        #region METHODS

        protected override void SetData(BuffEnergyDamage buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.damageAdded.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }


    #endregion

    #region BuffKastelanDefenseProtocol

    

    /// <summary>
    /// Shows the energy armor value of BuffKastelanDefenseProtocol; the next class reads its
    /// physical value.
    /// </summary>
    public class BuffI2LocBuffKastelanDefenseProtocolEner : BuffI2LocBuff<BuffKastelanDefenseProtocol>
    {
        #region METHODS

        protected override void SetData(BuffKastelanDefenseProtocol buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.armorEner.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }

    /// <summary>
    /// Shows the physical armor value of BuffKastelanDefenseProtocol.
    /// </summary>
    public class BuffI2LocBuffKastelanDefenseProtocolPhys : BuffI2LocBuff<BuffKastelanDefenseProtocol>
    {
        #region METHODS

        protected override void SetData(BuffKastelanDefenseProtocol buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.armorPhys.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }

    #endregion

    #region BuffKnowledge

    

    /// <summary>
    /// Shows the critical gained per missing health point from BuffKnowledge; the next class reads
    /// its bonus value.
    /// </summary>
    public class BuffI2LocBuffKnowledgeCriticalUp : BuffI2LocBuff<BuffKnowledge>
    {
        #region METHODS

        protected override void SetData(BuffKnowledge buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.criticalPerMissingHp.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }

    /// <summary>
    /// Shows the critical bonus of BuffKnowledge.
    /// </summary>
    public class BuffI2LocBuffKnowledgeCriticalUpBonus : BuffI2LocBuff<BuffKnowledge>
    {
        #region METHODS

        protected override void SetData(BuffKnowledge buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.criticalBonus.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }

    #endregion

    #region BuffPhysicalDamage

    

    /// <summary>
    /// Shows the damage added by BuffPhysicalDamage.
    /// </summary>
    public class BuffI2LocBuffPhysicalDamage : BuffI2LocBuff<BuffPhysicalDamage>
    {
        #region METHODS

        protected override void SetData(BuffPhysicalDamage buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.damageAdded.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }

    #endregion

    #region Buff Player2

    #region Structure

    #region Benediction Of The Omniscience

    /// <summary>
    /// Shows the energetic damage added by this buff.
    /// </summary>
    public class BuffI2LocBuffPlayerBenedictionOfTheOmniscienceUpdateDamageEnergetic : BuffI2LocBuff<BuffPlayerBenedictionOfTheOmniscienceUpdateDamageEnergetic>
    {
        #region METHODS

        protected override void SetData(BuffPlayerBenedictionOfTheOmniscienceUpdateDamageEnergetic buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.damageAdded.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }

    #endregion

    #region Cant Of The Craft

    /// <summary>
    /// Shows the physical damage added by this buff.
    /// </summary>
    public class BuffI2LocBuffPlayerCantOfTheCraftUpdateDamagePhysical : BuffI2LocBuff<BuffPlayerCantOfTheCraftUpdateDamagePhysical>
    {
        #region METHODS

        protected override void SetData(BuffPlayerCantOfTheCraftUpdateDamagePhysical buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.damageAdded.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }

    #endregion

    #region Chant Of The Remorseless Fist

    /// <summary>
    /// Shows how much physical armor this buff breaks.
    /// </summary>
    public class BuffI2LocBuffPlayerChantOfTheRemorslessFistBreakPhysicalArmor : BuffI2LocBuff<BuffPlayerChantOfTheRemorslessFistBreakPhysicalArmor>
    {
        #region METHODS

        protected override void SetData(BuffPlayerChantOfTheRemorslessFistBreakPhysicalArmor buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.armorBreak.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }

    #endregion
    
    

    #endregion

    #region Secret

    #region  Incantations of the Iron Soul

    /// <summary>
    /// Shows the damage added by this buff.
    /// </summary>
    public class BuffI2LocBuffPlayerIncantationsOfTheIronSoulUpdateDamage : BuffI2LocBuff<BuffPlayerIncantationOfTheIronSoulUpdateDamage>
    {
        #region METHODS

        protected override void SetData(BuffPlayerIncantationOfTheIronSoulUpdateDamage buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.damageAdded.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }

    #endregion

    /// <summary>
    /// Shows nbAttack, preferring the matching entry in the buff container of the node returned by
    /// DungeonManager.GetMechanicus().
    /// </summary>
    public class BuffI2LocBuffPlayerLitanyOfTheElectromancerIgnoreArmor : BuffI2LocBuff<BuffPlayerLitanyOfTheElectromancerIgnoreArmor>
    {
        #region METHODS

        protected override void SetData(BuffPlayerLitanyOfTheElectromancerIgnoreArmor buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            // Get matches by ==, so this finds the stored entry for this buff, if there is one, in
            // that node's container.
            BuffPlayerLitanyOfTheElectromancerIgnoreArmor buff2 = ((INodeBuffable)DungeonManager.GetMechanicus()).GetBuffs().Get(buff);
            if (buff2 == null)
            {
                // If the container has no match, the value comes from the buff that was passed in.
                data.Value                      = buff.nbAttack.ToString();
                valueUsedForPlural              = data.Value;
                return;
            }

            data.Value                          = buff2.nbAttack.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }

    #region Shroudpsalm

    /// <summary>
    /// Shows how much energy armor this buff breaks.
    /// </summary>
    public class BuffI2LocBuffPlayerShroudpsalmBreakEnergyArmor : BuffI2LocBuff<BuffPlayerShroudpsalmBreakEnergyArmor>
    {
        #region METHODS

        protected override void SetData(BuffPlayerShroudpsalmBreakEnergyArmor buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.armorBreak.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }

    #endregion


    #region  Catechism Of Holy Deconstruction

    
    
    /// <summary>
    /// Shows the energetic armor amount of BuffPlayerUpdateArmorEnergeticMax.
    /// </summary>
    public class BuffI2LocBuffPlayerUpdateArmorEner : BuffI2LocBuff<BuffPlayerUpdateArmorEnergeticMax>
    {
        #region METHODS

        protected override void SetData(BuffPlayerUpdateArmorEnergeticMax buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.armorEnergical.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }

    /// <summary>
    /// Shows the physical armor amount of BuffPlayerUpdateArmorPhysicalMax.
    /// </summary>
    public class BuffI2LocBuffPlayerUpdateArmorPhys : BuffI2LocBuff<BuffPlayerUpdateArmorPhysicalMax>
    {
        #region METHODS

        protected override void SetData(BuffPlayerUpdateArmorPhysicalMax buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.armorPhysical.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }

    #endregion

    /// <summary>
    /// Shows the damage value of BuffPlayerUpdateDamage.
    /// </summary>
    public class BuffI2LocBuffPlayerUpdateDamage : BuffI2LocBuff<BuffPlayerUpdateDamage>
    {
        #region METHODS

        protected override void SetData(BuffPlayerUpdateDamage buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.damage.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }

    /// <summary>
    /// Shows the movement value of BuffPlayerUpdateMovement.
    /// </summary>
    public class BuffI2LocBuffPlayerUpdateMovement : BuffI2LocBuff<BuffPlayerUpdateMovement>
    {
        #region METHODS

        protected override void SetData(BuffPlayerUpdateMovement buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.movement.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }

    #endregion

    #region Sicarian

    #region Chant Of Ushering The Long Night

    #region RustalkerCritUp

    
    /// <summary>
    /// Shows the critical gained after an attack; the next class reads the bonus of the same buff.
    /// </summary>
    public class BuffI2LocBuffSicarianRustalkerCriticalUp : BuffI2LocBuff<BuffSicarianRustalkerCriticalUpAfterAttack>
    {
        #region METHODS

        protected override void SetData(BuffSicarianRustalkerCriticalUpAfterAttack buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.criticalUpAfterAttack.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }
    /// <summary>
    /// Shows the critical bonus of the after-attack critical buff.
    /// </summary>
    public class BuffI2LocBuffSicarianRustalkerCriticalUpBonus : BuffI2LocBuff<BuffSicarianRustalkerCriticalUpAfterAttack>
    {
        #region METHODS

        protected override void SetData(BuffSicarianRustalkerCriticalUpAfterAttack buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.criticalBonus.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }

    #endregion

    #region RustalkerDamageUp

    

    /// <summary>
    /// Shows the damage gained after an attack; the next class reads the bonus of the same buff.
    /// </summary>
    public class BuffI2LocBuffSicarianRustalkerDamageUp : BuffI2LocBuff<BuffSicarianRustalkerDamageUpAfterAttack>
    {
        #region METHODS

        protected override void SetData(BuffSicarianRustalkerDamageUpAfterAttack buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.damageUpAfterAttack.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }
    /// <summary>
    /// Shows the damage bonus of the after-attack damage buff.
    /// </summary>
    public class BuffI2LocBuffSicarianRustalkerDamageUpBonus : BuffI2LocBuff<BuffSicarianRustalkerDamageUpAfterAttack>
    {
        #region METHODS

        protected override void SetData(BuffSicarianRustalkerDamageUpAfterAttack buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value                          = buff.damageBonus.ToString();
            valueUsedForPlural                  = data.Value;
        }

        #endregion
    }

    #endregion

    #endregion

    #endregion

    #endregion

    #endregion

    #endregion

    #region Core

    #region BuffI2LocAttributeModifier

    /// <summary>
    /// Base for entries that show the raw value of a modifier attribute of type T found on the
    /// buff.
    /// </summary>
    public abstract class BuffI2LocAttributeModifier<T> : BuffI2LocDynamicValue where T : Mechanicus.Dungeon.Data.Attributes.Attribute
    {
        #region METHODS

        /// <summary>
        /// Subclasses format the value found and must set both the parameter value and the plural
        /// string.
        /// </summary>
        protected abstract void             SetData([NotNull] Buff buff, float value, ref I2LocParamValue data, ref string valueUsedForPlural);

        public override I2LocParamValue     GetDynamicParam(Buff buff, ref string valueUsedForPlural)
        {
            // The parameter name is the enum member's name, so DAMAGE gives "DAMAGE".
            I2LocParamValue newParam        = new I2LocParamValue { Name = this.paramName.ToString() };
            if (buff == null)
            {
                // With no buff, a name-only parameter is returned and valueUsedForPlural is left
                // as it was.
                return newParam;
            }
            
            // Stays 0 if no modifier of type T exists, so the text then shows "0".
            float value                     = 0.0f;
            foreach (Mechanicus.Dungeon.Data.Attributes.Attribute modifier in buff.GetModifiers())
            {
                if (modifier is T)
                {
                    // No break, so the last matching modifier wins: with T modifiers of raw value
                    // 2 then 3, the value is 3.
                    value                   = modifier.GetRawValue();
                }
            }

            this.SetData(buff, value, ref newParam, ref valueUsedForPlural);
            
            return newParam;
        }

        #endregion
    }

    #endregion

    #region BuffI2LocBuff

    /// <summary>
    /// Base for entries that read one field of a specific buff type T.
    /// </summary>
    public abstract class BuffI2LocBuff<T> : BuffI2LocDynamicValue where T : Buff
    {
        #region METHODS

        protected abstract void             SetData([NotNull] T buff, ref I2LocParamValue data, ref string valueUsedForPlural);

        public override I2LocParamValue     GetDynamicParam(Buff buff, ref string valueUsedForPlural)
        {
            I2LocParamValue newParam        = new I2LocParamValue { Name = this.paramName.ToString() };
            if (buff == null)
            {
                return newParam;
            }
            
            // A buff of another type gives a name-only parameter and leaves the plural string
            // untouched, so an entry written for one buff type does nothing on another.
            T newBuff                       = buff as T;
            if (newBuff == null)
            {
                return newParam;
            }

            this.SetData(newBuff, ref newParam, ref valueUsedForPlural);
            
            return newParam;
        }

        #endregion
    }

    #endregion

    #region BuffI2LocDynamicValue

    /// <summary>
    /// Serializable base for one computed localization parameter. The subclass decides how the
    /// value is read, and the serialized paramName decides which parameter it fills.
    /// </summary>
    [Serializable]
    public abstract class BuffI2LocDynamicValue
    {
        // -------------------------------------------------------------------------------------------------------------
        // --- Fields
        
        [SerializeField]
        protected PARAM_NAME                paramName = default;
        
        // -------------------------------------------------------------------------------------------------------------
        // --- Methods

        public abstract I2LocParamValue     GetDynamicParam(Buff buff, ref string valueUsedForPlural);

        /// <summary>
        /// A parameterless constructor for serialization; the name is set through the field or
        /// SetParamName.
        /// </summary>
        public BuffI2LocDynamicValue()
        {
        }

        /// <summary>
        /// The member name becomes the parameter name. Unity stores enum fields as their integer
        /// value, so inserting or reordering members changes which name saved entries load as.
        /// </summary>
        public enum PARAM_NAME
        {
            DEFENSIVE_MATRIX_DODGE,
            CRITICAL,
            DAMAGE,
            MOVE,
            RANGE,
            ARMOR_PHYS,
            ARMOR_ENER,
            ATTACK,
            ARMOR,
            MOVEMENT_RANGE,
            BONUS,
        }
        
        public BuffI2LocDynamicValue SetParamName(PARAM_NAME paramName)
        {
            this.paramName                  = paramName;
            // Returns this so a newly built entry can be named and used in one expression.
            return this;
        }
    }

    #endregion

    #endregion


}
