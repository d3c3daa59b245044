/*
 * Repairs a node at the end of each turn while it is alive.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using I2.Loc;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffRepairPerTurn : Buff, IBuffTriggerEndTurnNotDead
{
	public int pointPerTurn = 1;

	public ITaskBuff GetTask()
	{
		// Builds the repair task with the MECHANICUS type, the localized auto-repair name and the
		// Praying trigger; pointPerTurn is copied into the task when it is built.
		return new TaskBuffRepair<BuffRepairPerTurn>(pointPerTurn, TaskBuffRepair<BuffRepairPerTurn>.TYPE.MECHANICUS, ScriptLocalization.Skill.AutoRepairName, NodeConfig.TRIGGER.Praying);
	}

	public override object Clone()
	{
		BuffRepairPerTurn buffRepairPerTurn = (BuffRepairPerTurn)base.Clone();
		buffRepairPerTurn.pointPerTurn = pointPerTurn;
		return buffRepairPerTurn;
	}
}
