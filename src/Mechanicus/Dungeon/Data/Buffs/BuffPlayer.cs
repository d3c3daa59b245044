namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Buff held by a player (the Mechanicus or the Necrons) rather than by one unit, such as the
    /// effects of canticles and dungeon modifiers. Its add and remove triggers run for each unit of
    /// that player, so the effect reaches the whole side.
    /// </summary>
    public abstract class BuffPlayer : Buff
    {
        /// <summary>
        /// A player buff lasts until it is taken off, whatever turns pass.
        /// </summary>
        protected BuffPlayer()
        {
            nbTurn = -1;
        }
    }
}
