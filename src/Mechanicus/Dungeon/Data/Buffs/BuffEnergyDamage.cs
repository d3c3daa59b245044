/*
 * Adds energy damage, 1 by default, and copies that amount onto clones.
 */
namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffEnergyDamage : Buff
{
	public int damageAdded = 1;

	public override object Clone()
	{
		BuffEnergyDamage buffEnergyDamage = (BuffEnergyDamage)base.Clone();
		buffEnergyDamage.damageAdded = damageAdded;
		return buffEnergyDamage;
	}
}
