using Mechanicus.Dungeon.Blackbox.Tasks;
using Attribute = Mechanicus.Dungeon.Data.Attributes.Attribute;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Player buff giving every unit of the player one modifier of attribute class T. Subclasses
    /// give the value and how it combines; the add trigger hands the modifier to the unit and the
    /// remove trigger takes the same modifier back.
    /// </summary>
    public abstract class BuffPlayerAttributeModifier<T> : BuffPlayer, IBuffPlayerAttributeModifier, IBuffTriggerAdd, IBuffTriggerRemove
        where T : Attribute, new()
    {
        #region FIELDS

        /// <summary>
        /// Built on first use and kept for the life of this buff copy; a clone builds its own.
        /// </summary>
        [System.NonSerialized]
        private T attribute;

        #endregion

        #region METHODS

        public abstract float GetAttributeValue();

        protected abstract Attribute.TYPE GetAttributeType();

        /// <summary>
        /// The modifier carries this buff's guid, so a copy of it made by another copy of the buff
        /// is still recognised when removed.
        /// </summary>
        public Attribute GetAttribute()
        {
            if (attribute == null)
            {
                attribute = Attribute.CreateDefault<T>(GetGuid(), GetAttributeValue());
                attribute.SetType(GetAttributeType());
            }

            return attribute;
        }

        ITaskBuff IBuffTriggerAdd.GetTask()
        {
            return new TaskBuffPlayerAttributeModifierAdd<BuffPlayerAttributeModifier<T>>();
        }

        ITaskBuff IBuffTriggerRemove.GetTask()
        {
            return new TaskBuffPlayerAttributeModifierRemove<BuffPlayerAttributeModifier<T>>();
        }

        #endregion
    }
}
