/*
 * Abstract stealth base: the add trigger returns the subclass task only when triggerAddTask is
 * set, and null otherwise.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs;

public abstract class BuffStealth : Buff, IBuffSingleton, IBuffTriggerAdd
{
	public bool triggerAddTask;

	ITaskBuff IBuffTriggerAdd.GetTask()
	{
		if (triggerAddTask)
		{
			return GetTriggerAddTask();
		}
		return null;
	}

	protected abstract ITaskBuff GetTriggerAddTask();

	public override object Clone()
	{
		// Adds nothing to the base clone beyond the cast.
		BuffStealth buffStealth = (BuffStealth)base.Clone();
		return buffStealth;
	}
}
