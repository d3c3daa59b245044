/*
 * Holds an aggro range plus physical and energetic armor amounts, and hands back a
 * TaskBuffAggroAdd when the buff is added and a TaskBuffAggroRemove when it is removed. GetArea
 * builds the circular area on its first call and returns that same object afterwards.
 */
using ZenveVik.Utils;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffAggro : Buff, IBuffSingleton, IBuffTriggerAdd, IBuffTriggerRemove
{
	[SerializeField]
	private float aggroRange;

	public int armorPhysical;

	public int armorEnergic;

	private AreaRangeCircle area;

	public override object Clone()
	{
		BuffAggro buffAggro = (BuffAggro)base.Clone();
		buffAggro.aggroRange = aggroRange;
		buffAggro.armorPhysical = armorPhysical;
		buffAggro.armorEnergic = armorEnergic;
		return buffAggro;
	}

	public AreaRange GetArea()
	{
		if (area == null)
		{
			area = new AreaRangeCircle();
			area.Initialize(GetRange);
		}
		return area;
	}

	/// <summary>
	/// Ignores the incoming range and returns 0 to aggroRange; as a delegate it reads aggroRange
	/// when invoked, not when the area was built.
	/// </summary>
	private ValueRangeFloat GetRange(ValueRangeFloat range)
	{
		return new ValueRangeFloat
		{
			Min = 0f,
			Max = aggroRange
		};
	}

	ITaskBuff IBuffTriggerAdd.GetTask()
	{
		return new TaskBuffAggroAdd();
	}

	ITaskBuff IBuffTriggerRemove.GetTask()
	{
		return new TaskBuffAggroRemove();
	}
}
