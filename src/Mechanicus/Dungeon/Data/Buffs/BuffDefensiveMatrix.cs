/*
 * Grants dodge, 100 percent by default, tied to a target node kept as a serialized GUID string
 * hidden from the inspector; Target resolves and stores it through SearchNodeFactory.
 */
using System;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffDefensiveMatrix : Buff
{
	[SerializeField]
	[HideInInspector]
	private string targetGuid;

	public float dodgePercent = 100f;

	public INodeSkillable Target
	{
		get
		{
			// A null string is looked up as Guid.Empty.
			Guid id = ((targetGuid != null) ? new Guid(targetGuid) : Guid.Empty);
			return SearchNodeFactory.GetNode<INodeSkillable>(id);
		}
		set
		{
			targetGuid = value.Get().UniqueId.GetGuid().ToString();
		}
	}

	public override object Clone()
	{
		BuffDefensiveMatrix buffDefensiveMatrix = (BuffDefensiveMatrix)base.Clone();
		buffDefensiveMatrix.targetGuid = targetGuid;
		// Every clone gets TIMELINE_TURN decrease behaviour.
		buffDefensiveMatrix.decreaseBehaviour = DECREASE_BEHAVIOUR.TIMELINE_TURN;
		buffDefensiveMatrix.dodgePercent = dodgePercent;
		return buffDefensiveMatrix;
	}
}
