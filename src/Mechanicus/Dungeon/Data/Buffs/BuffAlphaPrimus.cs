/*
 * Buff whose add trigger returns a new TaskBuffAlphaPrimusAdd on each call.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffAlphaPrimus : Buff, IBuffSingleton, IBuffTriggerAdd
{
	public ITaskBuff GetTask()
	{
		return new TaskBuffAlphaPrimusAdd();
	}
}
