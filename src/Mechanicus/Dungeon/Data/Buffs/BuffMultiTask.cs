/*
 * One-use flag buff: the flag starts true, Use clears it, IsActive reports it and Reset restores
 * it; the begin-turn trigger gets a TaskBuffMultiTaskReset.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffMultiTask : Buff, IBuffSingleton, IBuffTriggerBeginTurnNotDead
{
	[SerializeField]
	private bool multiTaskActive = true;

	public void Reset()
	{
		multiTaskActive = true;
	}

	public void Use()
	{
		multiTaskActive = false;
	}

	public bool IsActive()
	{
		return multiTaskActive;
	}

	public override object Clone()
	{
		BuffMultiTask buffMultiTask = (BuffMultiTask)base.Clone();
		buffMultiTask.multiTaskActive = multiTaskActive;
		// The flag is copied, so a clone of a spent buff is spent too.
		return buffMultiTask;
	}

	public ITaskBuff GetTask()
	{
		return new TaskBuffMultiTaskReset();
	}
}
