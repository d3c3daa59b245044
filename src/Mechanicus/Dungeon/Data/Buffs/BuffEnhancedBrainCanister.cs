/*
 * Singleton buff holding a cooldown reduction, 1 by default, which Clone copies to the new
 * instance.
 */
namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffEnhancedBrainCanister : Buff, IBuffSingleton
{
	public int cooldownReduction = 1;

	public override object Clone()
	{
		BuffEnhancedBrainCanister buffEnhancedBrainCanister = (BuffEnhancedBrainCanister)base.Clone();
		buffEnhancedBrainCanister.cooldownReduction = cooldownReduction;
		return buffEnhancedBrainCanister;
	}
}
