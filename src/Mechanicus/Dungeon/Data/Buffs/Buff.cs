using System.Collections.Generic;
using System.Text;
using JetBrains.Annotations;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Saves;
using UnityEngine;
using ZenveVik.I2Localization;
using ZenveVik.Utils.I2Localization;
using Attribute = Mechanicus.Dungeon.Data.Attributes.Attribute;

namespace Mechanicus.Dungeon.Data.Buffs
{
    // -----------------------------------------------------------------------------------------------------------------

    /// <summary>
    /// Base of every buff. A buff asset is a template: units receive clones of it (see
    /// BuffContainer.Add), which keep the template's guid, so equality between buffs is equality of
    /// guid and instanceNumber tells the clones apart.
    /// Subclasses with fields of their own copy them in Clone, because the base clone only copies
    /// the fields declared here.
    /// </summary>
    [System.Serializable]
    public abstract class Buff : UniqueObject, IBuff
    {
        #region TYPES

        /// <summary>
        /// When nbTurn counts down. END_TURN is another name for TURN: both count down at the end
        /// of the unit's turn.
        /// </summary>
        public enum DECREASE_BEHAVIOUR
        {
            TURN = 0,
            END_TURN = TURN,
            BEGIN_TURN = 1,
            FULL_TURN = 2,
            BASE_ATTACK = 3,
            TIMELINE_TURN = 4
        }

        #endregion

        #region FIELDS

        // -------------------------------------------------------------------------------------------------------------
        // --- Description

        [SerializeField, I2LocTermsPopup]
        private string buffName = default;

        /// <summary>
        /// Each line is linked to the buff it describes before it is translated.
        /// </summary>
        [SerializeField]
        private List<ILocalizable> descriptions = new List<ILocalizable>();

        [SerializeField]
        private BuffIconData iconData = default;

        [SerializeField]
        private bool showInUi = true;

        // -------------------------------------------------------------------------------------------------------------
        // --- Duration

        /// <summary>
        /// Turns left; -1 never counts down, and the buff is removed when the count reaches 0.
        /// </summary>
        public int nbTurn = 1;

        public DECREASE_BEHAVIOUR decreaseBehaviour = DECREASE_BEHAVIOUR.TURN;

        /// <summary>
        /// Uses left for buffs that are spent; the buff is removed when none is left.
        /// </summary>
        public int nbUse = 1;

        // -------------------------------------------------------------------------------------------------------------
        // --- Application

        /// <summary>
        /// When set, the buff only lands when a roll of 0 to 99 is not above percentAdd.
        /// </summary>
        public bool hasAddPercent;

        public int percentAdd = 100;

        [SerializeField]
        private List<IBuffConstraint> constraints = new List<IBuffConstraint>();

        [SerializeField]
        private List<Attribute> modifiers = new List<Attribute>();

        /// <summary>
        /// Stamped by the BuffContainer that holds this copy; never reused within a container.
        /// </summary>
        [HideInInspector]
        public int instanceNumber;

        #endregion

        #region INITIALIZATION

        /// <summary>
        /// Every buff starts with a guid of its own, so two unrelated buffs never compare equal;
        /// clones and loaded buffs get theirs overwritten.
        /// </summary>
        protected Buff()
        {
            SetGuid(System.Guid.NewGuid());
        }

        #endregion

        #region METHODS

        // -------------------------------------------------------------------------------------------------------------
        // --- Display

        /// <summary>
        /// Translated name, or an empty string when the buff has none.
        /// </summary>
        public string GetName()
        {
            return I2LocalizationManager.TranslateAndFormat(buffName);
        }

        /// <summary>
        /// Every description line translated with this buff's values, each followed by a newline.
        /// </summary>
        public string GetDescription()
        {
            StringBuilder description = new StringBuilder();
            foreach (ILocalizable localizable in GetDescriptions())
            {
                description.Append(localizable.Translate()).Append('\n');
            }

            return description.ToString();
        }

        /// <summary>
        /// Description lines linked to this buff.
        /// </summary>
        public IEnumerable<ILocalizable> GetDescriptions()
        {
            if (descriptions == null)
            {
                yield break;
            }

            foreach (ILocalizable localizable in descriptions)
            {
                if (localizable == null)
                {
                    continue;
                }

                localizable.Initialize(this);
                yield return localizable;
            }
        }

        [CanBeNull]
        public Sprite GetIcon()
        {
            return iconData != null ? iconData.icon : null;
        }

        public bool ShowInUi()
        {
            return showInUi;
        }

        // -------------------------------------------------------------------------------------------------------------
        // --- Duration

        /// <summary>
        /// Takes one turn off a counting buff; returns true when no turn is left.
        /// </summary>
        public bool DecreaseNbTurn()
        {
            if (nbTurn > 0)
            {
                nbTurn--;
            }

            return nbTurn == 0;
        }

        /// <summary>
        /// Spends one use; returns true when no use is left.
        /// </summary>
        public bool DecreaseNbUse()
        {
            if (nbUse > 0)
            {
                nbUse--;
            }

            return nbUse <= 0;
        }

        // -------------------------------------------------------------------------------------------------------------
        // --- Targets

        /// <summary>
        /// A unit may receive the buff when every constraint accepts it.
        /// </summary>
        public bool CanTarget(INodeBuffable nodeBuffable)
        {
            if (nodeBuffable == null)
            {
                return false;
            }

            if (constraints == null)
            {
                return true;
            }

            foreach (IBuffConstraint constraint in constraints)
            {
                if (constraint != null && !constraint.CanTarget(nodeBuffable))
                {
                    return false;
                }
            }

            return true;
        }

        // -------------------------------------------------------------------------------------------------------------
        // --- Modifiers

        /// <summary>
        /// The attribute modifiers the buff gives the unit holding it.
        /// </summary>
        public IEnumerable<Attribute> GetModifiers()
        {
            if (modifiers == null)
            {
                modifiers = new List<Attribute>();
            }

            return modifiers;
        }

        public void AddModifier(Attribute modifier)
        {
            if (modifier == null)
            {
                return;
            }

            if (modifiers == null)
            {
                modifiers = new List<Attribute>();
            }

            modifiers.Add(modifier);
        }

        // -------------------------------------------------------------------------------------------------------------
        // --- Clone

        /// <summary>
        /// A new buff of the same class with the guid and the fields declared here; modifiers are
        /// copied one by one so the copy's values can change without touching the template.
        /// </summary>
        public override object Clone()
        {
            Buff clone = (Buff) base.Clone();
            clone.buffName = buffName;
            clone.descriptions = descriptions;
            clone.iconData = iconData;
            clone.showInUi = showInUi;
            clone.nbTurn = nbTurn;
            clone.decreaseBehaviour = decreaseBehaviour;
            clone.nbUse = nbUse;
            clone.hasAddPercent = hasAddPercent;
            clone.percentAdd = percentAdd;
            clone.instanceNumber = instanceNumber;

            clone.constraints = new List<IBuffConstraint>();
            if (constraints != null)
            {
                foreach (IBuffConstraint constraint in constraints)
                {
                    System.ICloneable cloneable = constraint as System.ICloneable;
                    clone.constraints.Add(cloneable != null ? (IBuffConstraint) cloneable.Clone() : constraint);
                }
            }

            clone.modifiers = new List<Attribute>();
            if (modifiers != null)
            {
                foreach (Attribute modifier in modifiers)
                {
                    if (modifier != null)
                    {
                        clone.modifiers.Add((Attribute) modifier.Clone());
                    }
                }
            }

            return clone;
        }

        public override string ToString()
        {
            return GetType().Name + " #" + instanceNumber;
        }

        #endregion
    }
}
