/*
 * Buff run on life refresh through TaskBuffKnowledge; it holds criticalPerMissingHp, a
 * criticalBonus shown read-only in the Odin inspector, and criticalGuid.
 */
using System;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Sirenix.OdinInspector;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffKnowledge : Buff, IBuffTriggerRefreshLife
{
	public Guid criticalGuid;

	[ReadOnly]
	public int criticalBonus;

	public int criticalPerMissingHp = 1;

	public override object Clone()
	{
		BuffKnowledge buffKnowledge = (BuffKnowledge)base.Clone();
		buffKnowledge.criticalPerMissingHp = criticalPerMissingHp;
		buffKnowledge.criticalGuid = criticalGuid;
		// The current bonus is copied too, so a clone starts from the source's value instead of
		// zero.
		buffKnowledge.criticalBonus = criticalBonus;
		return buffKnowledge;
	}

	ITaskBuff IBuffTriggerRefreshLife.GetTask()
	{
		return new TaskBuffKnowledge();
	}
}
