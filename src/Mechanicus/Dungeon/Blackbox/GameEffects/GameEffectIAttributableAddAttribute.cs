using Mechanicus.Dungeon.Data.Attributes;

namespace Mechanicus.Dungeon.Blackbox.GameEffects
{
    /// <summary>
    /// Sets a base attribute of the owner; one of the same class already held is replaced.
    /// </summary>
    public class GameEffectIAttributableAddAttribute : GameEffect
    {
        private readonly IAttributable attributable;
        private readonly Attribute attribute;

        public GameEffectIAttributableAddAttribute(IAttributable attributable, Attribute attribute)
        {
            this.attributable = attributable;
            this.attribute = attribute;
        }

        public override void Apply()
        {
            if (attributable == null || attributable.GetAttributes() == null)
            {
                return;
            }

            attributable.GetAttributes().Add(attribute);
        }

        public override string ToString()
        {
            return base.ToString() + " " + attribute;
        }
    }
}
