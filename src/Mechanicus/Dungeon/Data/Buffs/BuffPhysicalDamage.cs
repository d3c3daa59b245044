/*
 * Adds physical damage, 1 by default, and copies that amount onto clones.
 */
namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffPhysicalDamage : Buff
{
	public int damageAdded = 1;

	public override object Clone()
	{
		BuffPhysicalDamage buffPhysicalDamage = (BuffPhysicalDamage)base.Clone();
		buffPhysicalDamage.damageAdded = damageAdded;
		return buffPhysicalDamage;
	}
}
