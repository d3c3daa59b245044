using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Blackbox.GameEffects
{
    /// <summary>
    /// Sets the maximum in use of one life value; the current value is lowered to it when above.
    /// </summary>
    public class GameEffectEntityLifeSetMax : GameEffect
    {
        private readonly EntityLife life;
        private readonly EntityLife.TYPE type;
        private readonly int value;

        public GameEffectEntityLifeSetMax(EntityLife life, EntityLife.TYPE type, int value)
        {
            this.life = life;
            this.type = type;
            this.value = value;
        }

        public override void Apply()
        {
            if (life == null)
            {
                return;
            }

            life.SetMax(type, value);
        }

        public override string ToString()
        {
            return base.ToString() + " " + type + ": " + value;
        }
    }
}
