/*
 * Singleton buff holding a cognition reduction, 1 by default; Clone carries the value over to the
 * copy.
 */
namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffEnhancedElectricGenerator : Buff, IBuffSingleton
{
	public int cognitionReduction = 1;

	public override object Clone()
	{
		BuffEnhancedElectricGenerator buffEnhancedElectricGenerator = (BuffEnhancedElectricGenerator)base.Clone();
		buffEnhancedElectricGenerator.cognitionReduction = cognitionReduction;
		return buffEnhancedElectricGenerator;
	}
}
