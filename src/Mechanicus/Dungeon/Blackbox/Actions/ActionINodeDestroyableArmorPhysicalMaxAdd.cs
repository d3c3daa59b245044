using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Raises the maximum physical armour of a unit by value: a modifier of that value is added to its
    /// attributes, and the current value goes up as much as the maximum (10/12 with +3 gives
    /// 13/15).
    /// </summary>
    public class ActionINodeDestroyableArmorPhysicalMaxAdd : ActionItem<INodeDestroyable>
    {
        private readonly int value;

        public ActionINodeDestroyableArmorPhysicalMaxAdd(INodeDestroyable nodeDestroyable, int value) : base(nodeDestroyable)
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
            if (attributable != null)
            {
                Apply(new GameEffectIAttributableAddModifiers(attributable, new AttributeArmorPhysicalMax(value)));
            }

            if (item.GetLife() != null)
            {
                item.GetLife().IncreaseMax(EntityLife.TYPE.ARMOR_PHYSICAL, value);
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
