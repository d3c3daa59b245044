/*
 * Pairs TaskBuffUpdateHpAdd on add with TaskBuffUpdateHpRemove on removal around an hp amount,
 * zero by default and copied on clone.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffUpdateHpMax : Buff, IBuffTriggerAdd, IBuffTriggerRemove
{
	public int hp;

	public override object Clone()
	{
		BuffUpdateHpMax buffUpdateHpMax = (BuffUpdateHpMax)base.Clone();
		buffUpdateHpMax.hp = hp;
		return buffUpdateHpMax;
	}

	ITaskBuff IBuffTriggerAdd.GetTask()
	{
		return new TaskBuffUpdateHpAdd();
	}

	ITaskBuff IBuffTriggerRemove.GetTask()
	{
		return new TaskBuffUpdateHpRemove();
	}
}
