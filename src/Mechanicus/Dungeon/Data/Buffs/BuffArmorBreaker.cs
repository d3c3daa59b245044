/*
 * Lowers a target's energetic and physical armor by set amounts, both 1 by default.
 */
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffArmorBreaker : Buff
{
	public int energyDecrease = 1;

	public int physicalDecrease = 1;

	public void Apply(INodeDestroyable target)
	{
		// Both decreases run on every call, so calling Apply twice removes twice the amounts.
		target.GetLife().Decrease(EntityLife.TYPE.ARMOR_ENERGETIC, energyDecrease);
		target.GetLife().Decrease(EntityLife.TYPE.ARMOR_PHYSICAL, physicalDecrease);
	}

	public override object Clone()
	{
		BuffArmorBreaker buffArmorBreaker = (BuffArmorBreaker)base.Clone();
		buffArmorBreaker.energyDecrease = energyDecrease;
		buffArmorBreaker.physicalDecrease = physicalDecrease;
		return buffArmorBreaker;
	}
}
