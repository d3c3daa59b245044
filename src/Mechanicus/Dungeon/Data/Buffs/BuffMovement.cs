/*
 * Declares BuffMovement as a plain Buff subtype with no members.
 */
namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffMovement : Buff
{
}
