/*
 * Attack-triggered buff holding damagePerAttack, 1 by default; each trigger call gets a new
 * TaskBuffCorruptedTechnologyAfterAttack.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffCorruptedTechnologyAfterAttack : Buff, IBuffTriggerAttack
{
	public int damagePerAttack = 1;

	ITaskBuff IBuffTriggerAttack.GetTask()
	{
		return new TaskBuffCorruptedTechnologyAfterAttack();
	}

	public override object Clone()
	{
		// Clone sets damagePerAttack explicitly on the copy.
		BuffCorruptedTechnologyAfterAttack buffCorruptedTechnologyAfterAttack = (BuffCorruptedTechnologyAfterAttack)base.Clone();
		buffCorruptedTechnologyAfterAttack.damagePerAttack = damagePerAttack;
		return buffCorruptedTechnologyAfterAttack;
	}
}
