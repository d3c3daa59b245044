/*
 * Singleton buff holding a cooldown reduction, 1 by default; Clone carries the value over to the
 * copy.
 */
namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffEnhancedSanctusCanister : Buff, IBuffSingleton
{
	public int cooldownReduction = 1;

	public override object Clone()
	{
		BuffEnhancedSanctusCanister buffEnhancedSanctusCanister = (BuffEnhancedSanctusCanister)base.Clone();
		buffEnhancedSanctusCanister.cooldownReduction = cooldownReduction;
		return buffEnhancedSanctusCanister;
	}
}
