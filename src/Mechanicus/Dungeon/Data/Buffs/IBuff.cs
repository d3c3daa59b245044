namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Marks the buff types, which the buff container looks up by type.
    /// </summary>
    public interface IBuff
    {
    }
}
