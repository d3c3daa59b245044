/*
 * Singleton buff holding a cooldown reduction, 1 by default; Clone carries the value over to the
 * copy.
 */
namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffEnhancedPlasmaPowerCell : Buff, IBuffSingleton
{
	public int cooldownReduction = 1;

	public override object Clone()
	{
		BuffEnhancedPlasmaPowerCell buffEnhancedPlasmaPowerCell = (BuffEnhancedPlasmaPowerCell)base.Clone();
		buffEnhancedPlasmaPowerCell.cooldownReduction = cooldownReduction;
		return buffEnhancedPlasmaPowerCell;
	}
}
