using Mechanicus.Data.Entities;

namespace Mechanicus.Data.Constants
{
    /// <summary>
    /// Kinds of damage a skill deals and outcomes a hit can have.
    /// </summary>
    public static class DamageConstant
    {
        /// <summary>
        /// HEALTH goes straight to health; the physical and energetic kinds are first absorbed by
        /// the armour of the same kind. NONE deals nothing.
        /// </summary>
        public enum DAMAGE_TYPE
        {
            NONE,
            HEALTH,
            HEALTH_PHYSICAL,
            HEALTH_ENERGETIC
        }

        public enum HIT_TYPE
        {
            NONE,
            DODGE,
            HIT,
            HIT_CRITICAL
        }

        /// <summary>
        /// The armour that absorbs a damage kind, or null when none does.
        /// </summary>
        public static EntityLife.TYPE? GetArmor(DAMAGE_TYPE damageType)
        {
            switch (damageType)
            {
                case DAMAGE_TYPE.HEALTH_PHYSICAL:
                    return EntityLife.TYPE.ARMOR_PHYSICAL;
                case DAMAGE_TYPE.HEALTH_ENERGETIC:
                    return EntityLife.TYPE.ARMOR_ENERGETIC;
            }

            return null;
        }

        /// <summary>
        /// True for outcomes where the attack landed.
        /// </summary>
        public static bool HasHit(HIT_TYPE hitType)
        {
            return hitType == HIT_TYPE.HIT || hitType == HIT_TYPE.HIT_CRITICAL;
        }
    }
}
