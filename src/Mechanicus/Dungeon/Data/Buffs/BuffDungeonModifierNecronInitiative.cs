/*
 * Player-only singleton buff adding no members to BuffPlayerOnly.
 */
namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffDungeonModifierNecronInitiative : BuffPlayerOnly, IBuffSingleton
{
}
