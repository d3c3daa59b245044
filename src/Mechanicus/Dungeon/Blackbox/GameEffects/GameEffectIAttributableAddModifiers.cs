/*
 * Adds a set of modifier attributes to an owner's attributes when applied. Both constructors copy
 * the modifiers they are given into a private list, so later changes to the array or sequence
 * passed in do not change what Apply adds; the attribute objects themselves are shared, not
 * copied.
 */
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Attributes;

namespace Mechanicus.Dungeon.Blackbox.GameEffects
{
    /// <summary>
    /// Adds modifiers to the owner's attributes. They are held by reference, so a later change
    /// of a modifier's value is seen at once.
    /// </summary>
    public class GameEffectIAttributableAddModifiers : GameEffect
    {
        private readonly IAttributable attributable;
        private readonly List<Attribute> modifiers;

        public GameEffectIAttributableAddModifiers(IAttributable attributable, params Attribute[] modifiers)
        {
            this.attributable = attributable;
            // A null array passed explicitly gives an empty list, so Apply and ToString never meet
            // a null list. A call with no modifiers gives an empty array, not null.
            this.modifiers = modifiers != null ? new List<Attribute>(modifiers) : new List<Attribute>();
        }

        public GameEffectIAttributableAddModifiers(IAttributable attributable, IEnumerable<Attribute> modifiers)
        {
            this.attributable = attributable;
            this.modifiers = modifiers != null ? new List<Attribute>(modifiers) : new List<Attribute>();
        }

        public override void Apply()
        {
            if (attributable == null || attributable.GetAttributes() == null)
            {
                return;
            }

            attributable.GetAttributes().AddModifiers(modifiers);
        }

        public override string ToString()
        {
            // An empty list joins to an empty string, so only the type name and a trailing space
            // remain.
            return base.ToString() + " " + string.Join(", ", modifiers);
        }
    }
}
