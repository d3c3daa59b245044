namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Marks a buff a unit holds at most once: adding it again replaces the copy already held.
    /// </summary>
    public interface IBuffSingleton
    {
    }
}
