/*
 * Shield buff with an amount and a range. GetArea and GetTargetResearcher each build their object
 * on first call and return the cached one afterwards; both take GetRange, which yields 0 to
 * shieldRange.
 */
using ZenveVik.Utils;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffShield : Buff, IBuffSingleton
{
	public int shieldAmount;

	[SerializeField]
	private float shieldRange;

	private AreaRangeCircle area;

	private TargetResearcherRefractorShield targetResearcher;

	public override object Clone()
	{
		BuffShield buffShield = (BuffShield)base.Clone();
		// Every clone gets TIMELINE_TURN decrease behaviour.
		buffShield.decreaseBehaviour = DECREASE_BEHAVIOUR.TIMELINE_TURN;
		buffShield.shieldAmount = shieldAmount;
		buffShield.shieldRange = shieldRange;
		return buffShield;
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

	public TargetResearcherRefractorShield GetTargetResearcher()
	{
		if (targetResearcher != null)
		{
			return targetResearcher;
		}
		// GetRange is passed as a delegate, so it reads shieldRange at call time rather than a
		// copied value.
		targetResearcher = new TargetResearcherRefractorShield(GetRange);
		return targetResearcher;
	}

	private ValueRangeFloat GetRange(ValueRangeFloat range)
	{
		return new ValueRangeFloat
		{
			Min = 0f,
			Max = shieldRange
		};
	}
}
