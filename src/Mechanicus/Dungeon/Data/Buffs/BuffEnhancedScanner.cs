/*
 * Singleton buff holding a cooldown reduction, 1 by default, which Clone copies.
 */
namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffEnhancedScanner : Buff, IBuffSingleton
{
	public int cooldownReduction = 1;

	public override object Clone()
	{
		BuffEnhancedScanner buffEnhancedScanner = (BuffEnhancedScanner)base.Clone();
		buffEnhancedScanner.cooldownReduction = cooldownReduction;
		return buffEnhancedScanner;
	}
}
