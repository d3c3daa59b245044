namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Player buff that acts on the player itself (cognition, revival speed...) and is not passed
    /// on to the player's units.
    /// </summary>
    public abstract class BuffPlayerOnly : BuffPlayer
    {
    }
}
