/*
 * Singleton buff with a cooldown reduction of 1 and a heal increase of 2 by default, both copied
 * onto clones.
 */
namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffEnhancedRepair : Buff, IBuffSingleton
{
	public int cooldownReduction = 1;

	public int healIncrease = 2;

	public override object Clone()
	{
		BuffEnhancedRepair buffEnhancedRepair = (BuffEnhancedRepair)base.Clone();
		buffEnhancedRepair.cooldownReduction = cooldownReduction;
		buffEnhancedRepair.healIncrease = healIncrease;
		return buffEnhancedRepair;
	}
}
