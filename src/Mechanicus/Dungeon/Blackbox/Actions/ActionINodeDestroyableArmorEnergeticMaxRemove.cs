using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Undoes ActionINodeDestroyableArmorEnergeticMaxAdd: its modifier leaves the unit's attributes and the
    /// maximum goes down by value, never under 0; the current value only drops when it would be
    /// above the new maximum (10/12 with -3 gives 9/9).
    /// </summary>
    public class ActionINodeDestroyableArmorEnergeticMaxRemove : ActionItem<INodeDestroyable>
    {
        private readonly int value;

        public ActionINodeDestroyableArmorEnergeticMaxRemove(INodeDestroyable nodeDestroyable, int value) : base(nodeDestroyable)
        {
            this.value = value;
        }

        public override void ManageGameEffects()
        {
            if (item == null)
            {
                return;
            }

            IAttributable attributable = item as IAttributable;
            if (attributable != null && attributable.GetAttributes() != null)
            {
                // The modifier added was a new one with this value, so an equal copy is found.
                attributable.GetAttributes().RemoveModifier(new AttributeArmorEnergeticMax(value));
            }

            if (item.GetLife() != null)
            {
                item.GetLife().DecreaseMax(EntityLife.TYPE.ARMOR_ENERGETIC, value);
            }
        }

        public override void ManageSteps()
        {
            if (item == null || item.Get() == null)
            {
                return;
            }

            AppendStep(new StepHUDINodeDestroyableHealthRefresh(item));
        }

        public override string ToString()
        {
            return base.ToString() + " value: " + value;
        }
    }
}
