using Mechanicus.Dungeon.Data.Attributes;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Takes a modifier off the attributes of its owner: that object, or else an equal copy of it.
    /// </summary>
    public class ActionIAttributableRemoveModifier : ActionItem<IAttributable>
    {
        private readonly Attribute modifier;

        public ActionIAttributableRemoveModifier(IAttributable attributable, Attribute modifier) : base(attributable)
        {
            this.modifier = modifier;
        }

        public override void ManageGameEffects()
        {
            if (item == null || item.GetAttributes() == null || modifier == null)
            {
                return;
            }

            item.GetAttributes().RemoveModifier(modifier);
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
