/*
 * Raises cognition at the start of each turn while the node is alive.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffCognitionPerTurn : Buff, IBuffTriggerBeginTurnNotDead
{
	public int pointPerTurn = 1;

	public ITaskBuff GetTask()
	{
		// The int is passed by value, so changing pointPerTurn later affects only tasks built
		// afterwards.
		return new TaskBuffIncreaseCognition<BuffCognitionPerTurn>(pointPerTurn);
	}

	public override object Clone()
	{
		BuffCognitionPerTurn buffCognitionPerTurn = (BuffCognitionPerTurn)base.Clone();
		buffCognitionPerTurn.pointPerTurn = pointPerTurn;
		return buffCognitionPerTurn;
	}
}
