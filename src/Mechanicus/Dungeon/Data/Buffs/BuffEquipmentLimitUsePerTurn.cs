/*
 * Buff holding toAdd, 1 by default, a per-turn equipment use amount that Clone copies.
 */
namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffEquipmentLimitUsePerTurn : Buff
{
	public int toAdd = 1;

	public override object Clone()
	{
		BuffEquipmentLimitUsePerTurn buffEquipmentLimitUsePerTurn = (BuffEquipmentLimitUsePerTurn)base.Clone();
		buffEquipmentLimitUsePerTurn.toAdd = toAdd;
		return buffEquipmentLimitUsePerTurn;
	}
}
