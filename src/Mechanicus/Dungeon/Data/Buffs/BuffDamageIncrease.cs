/*
 * Declares BuffDamageIncrease as a plain Buff subtype with no members.
 */
namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffDamageIncrease : Buff
{
}
