using Mechanicus.Data.Constants;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// One damage entry of a hit: a range of points and the kind of damage (or of repair) they
    /// deal. A hit carries one entry per value of the skill, or the fixed entries that replaced
    /// them.
    /// </summary>
    public interface IHitInfoDamage
    {
        DamageConstant.DAMAGE_TYPE GetDamageType();

        /// <summary>
        /// A whole number of points between min and max, both included.
        /// </summary>
        int Roll();

        /// <summary>
        /// The top of the range, as a critical hit deals it.
        /// </summary>
        int RollMax();
    }
}
