/*
 * Singleton buff that rolls one of three outcome types and keeps it on clones.
 */
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffMachineSpirit : Buff, IBuffSingleton
{
	public enum TYPE
	{
		NONE,
		CANCEL,
		HALF,
		CRITICAL
	}

	public TYPE type;

	public void Randomize()
	{
		// Unity's int Range excludes 100, so 0-19 gives CANCEL (20%), 20-59 HALF, 60-99 CRITICAL;
		// NONE is never rolled.
		int num = Random.Range(0, 100);
		if (num < 20)
		{
			type = TYPE.CANCEL;
		}
		else if (num < 60)
		{
			type = TYPE.HALF;
		}
		else
		{
			type = TYPE.CRITICAL;
		}
	}

	public override object Clone()
	{
		BuffMachineSpirit buffMachineSpirit = (BuffMachineSpirit)base.Clone();
		buffMachineSpirit.type = type;
		return buffMachineSpirit;
	}
}
