/*
 * Pairs add and remove tasks around an energetic armor amount: adding the buff runs
 * TaskBuffUpdateArmorEnergeticAdd and removing it runs TaskBuffUpdateArmorEnergeticRemove.
 * armorEnergical is zero by default and copied on clone.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffUpdateArmorEnergicalMax : Buff, IBuffTriggerAdd, IBuffTriggerRemove
{
	public int armorEnergical;

	public override object Clone()
	{
		BuffUpdateArmorEnergicalMax buffUpdateArmorEnergicalMax = (BuffUpdateArmorEnergicalMax)base.Clone();
		buffUpdateArmorEnergicalMax.armorEnergical = armorEnergical;
		return buffUpdateArmorEnergicalMax;
	}

	ITaskBuff IBuffTriggerAdd.GetTask()
	{
		return new TaskBuffUpdateArmorEnergeticAdd();
	}

	ITaskBuff IBuffTriggerRemove.GetTask()
	{
		return new TaskBuffUpdateArmorEnergeticRemove();
	}
}
