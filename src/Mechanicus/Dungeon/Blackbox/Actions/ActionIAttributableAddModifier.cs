using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Data.Attributes;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Adds a modifier to the attributes of its owner. The modifier is held by reference, so the
    /// same object is what ActionIAttributableRemoveModifier takes away.
    /// </summary>
    public class ActionIAttributableAddModifier : ActionItem<IAttributable>
    {
        private readonly Attribute modifier;

        public ActionIAttributableAddModifier(IAttributable attributable, Attribute modifier) : base(attributable)
        {
            this.modifier = modifier;
        }

        public override void ManageGameEffects()
        {
            if (modifier == null)
            {
                return;
            }

            Apply(new GameEffectIAttributableAddModifiers(item, modifier));
        }

        public override void ManageSteps()
        {
        }

        public override string ToString()
        {
            return base.ToString() + " modifier: " + modifier;
        }
    }
}
