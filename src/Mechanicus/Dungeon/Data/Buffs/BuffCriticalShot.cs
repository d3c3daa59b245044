/*
 * Declares BuffCriticalShot as a singleton Buff with no members of its own.
 */
namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffCriticalShot : Buff, IBuffSingleton
{
}
