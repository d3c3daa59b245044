/*
 * Singleton buff holding xpPercentToAdd, zero by default, copied onto clones.
 */
namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffFastXP : Buff, IBuffSingleton
{
	public int xpPercentToAdd;

	public override object Clone()
	{
		BuffFastXP buffFastXP = (BuffFastXP)base.Clone();
		buffFastXP.xpPercentToAdd = xpPercentToAdd;
		return buffFastXP;
	}
}
