/*
 * Buff whose add trigger returns a new TaskBuffGeneratorExplodeAdd on each call.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffGeneratorExplode : Buff, IBuffTriggerAdd
{
	ITaskBuff IBuffTriggerAdd.GetTask()
	{
		return new TaskBuffGeneratorExplodeAdd();
	}
}
