/*
 * Burn buff holding a per-turn damage and a stop chance, and handing a TaskBuffBurnEndTurn to the
 * end-of-turn trigger for living nodes.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffBurn : Buff, IBuffTriggerEndTurnNotDead, IBuffSingleton
{
	public int damagePerTurn = 1;

	public float stopPercentChance = 25f;

	ITaskBuff IBuffTriggerEndTurnNotDead.GetTask()
	{
		// Builds a fresh task on each call.
		return new TaskBuffBurnEndTurn();
	}

	public override object Clone()
	{
		BuffBurn buffBurn = (BuffBurn)base.Clone();
		buffBurn.damagePerTurn = damagePerTurn;
		buffBurn.stopPercentChance = stopPercentChance;
		return buffBurn;
	}
}
