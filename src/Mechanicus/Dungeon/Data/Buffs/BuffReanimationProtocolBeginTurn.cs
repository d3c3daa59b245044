/*
 * Reanimation buff hooked to four triggers: battle start and buff add both return
 * TaskBuffReanimationProtocolAdd, while turn start while dead and battle end both return
 * TaskBuffReanimationProtocol. It holds a cap, a heal amount and a running count.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffReanimationProtocolBeginTurn : Buff, IBuffTriggerStartBattle, IBuffTriggerAdd, IBuffTriggerEndBattle, IBuffTriggerBeginTurnDead, IBuffSingleton
{
	public int reanimationMax;

	public int reanimationHeal;

	public int reanimationCount;

	public override object Clone()
	{
		BuffReanimationProtocolBeginTurn buffReanimationProtocolBeginTurn = (BuffReanimationProtocolBeginTurn)base.Clone();
		buffReanimationProtocolBeginTurn.reanimationMax = reanimationMax;
		buffReanimationProtocolBeginTurn.reanimationHeal = reanimationHeal;
		// The running count is copied as well, so a clone continues from the source's count rather
		// than from zero.
		buffReanimationProtocolBeginTurn.reanimationCount = reanimationCount;
		return buffReanimationProtocolBeginTurn;
	}

	ITaskBuff IBuffTriggerStartBattle.GetTask()
	{
		return new TaskBuffReanimationProtocolAdd();
	}

	ITaskBuff IBuffTriggerAdd.GetTask()
	{
		return new TaskBuffReanimationProtocolAdd();
	}

	ITaskBuff IBuffTriggerBeginTurnDead.GetTask()
	{
		return new TaskBuffReanimationProtocol();
	}

	ITaskBuff IBuffTriggerEndBattle.GetTask()
	{
		return new TaskBuffReanimationProtocol();
	}
}
