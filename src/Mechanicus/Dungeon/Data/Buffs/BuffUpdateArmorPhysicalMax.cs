/*
 * Same add and remove pairing for physical armor using armorMelee, zero by default; the tasks are
 * TaskBuffUpdateArmorPhysicalAdd and TaskBuffUpdateArmorPhysicalRemove.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffUpdateArmorPhysicalMax : Buff, IBuffTriggerAdd, IBuffTriggerRemove
{
	public int armorMelee;

	public override object Clone()
	{
		BuffUpdateArmorPhysicalMax buffUpdateArmorPhysicalMax = (BuffUpdateArmorPhysicalMax)base.Clone();
		buffUpdateArmorPhysicalMax.armorMelee = armorMelee;
		return buffUpdateArmorPhysicalMax;
	}

	ITaskBuff IBuffTriggerAdd.GetTask()
	{
		return new TaskBuffUpdateArmorPhysicalAdd();
	}

	ITaskBuff IBuffTriggerRemove.GetTask()
	{
		return new TaskBuffUpdateArmorPhysicalRemove();
	}
}
