/*
 * Turn-start counterpart of BuffRepairPerTurn, run while the node is alive.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using I2.Loc;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffRepairPerTurnBeginTurn : Buff, IBuffTriggerBeginTurnNotDead
{
	public int pointPerTurn = 1;

	public ITaskBuff GetTask()
	{
		// Same repair task type, but with the NECRON type and the living metal name from the
		// heretek localization set; the amount is fixed when the task is built.
		return new TaskBuffRepair<BuffRepairPerTurnBeginTurn>(pointPerTurn, TaskBuffRepair<BuffRepairPerTurnBeginTurn>.TYPE.NECRON, ScriptLocalization.DlcHeretek.Skill_LivingMetalName, NodeConfig.TRIGGER.Praying);
	}

	public override object Clone()
	{
		BuffRepairPerTurnBeginTurn buffRepairPerTurnBeginTurn = (BuffRepairPerTurnBeginTurn)base.Clone();
		buffRepairPerTurnBeginTurn.pointPerTurn = pointPerTurn;
		return buffRepairPerTurnBeginTurn;
	}
}
