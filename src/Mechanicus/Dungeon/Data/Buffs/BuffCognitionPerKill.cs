/*
 * Grants cpPerKill, 1 by default, on kills; the kill trigger gets a new TaskBuffCognitionPerKill,
 * and Clone carries cpPerKill over.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffCognitionPerKill : Buff, IBuffTriggerKill
{
	public int cpPerKill = 1;

	public override object Clone()
	{
		BuffCognitionPerKill buffCognitionPerKill = (BuffCognitionPerKill)base.Clone();
		buffCognitionPerKill.cpPerKill = cpPerKill;
		return buffCognitionPerKill;
	}

	public ITaskBuffKill GetTask()
	{
		return new TaskBuffCognitionPerKill();
	}
}
