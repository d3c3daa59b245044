/*
 * Stores the aggro target as a GUID string, so the buff serializes, and resolves it back to a node
 * through SearchNodeFactory on every read.
 */
using System;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffAggroTarget : Buff, IBuffSingleton
{
	[SerializeField]
	private string targetGuid;

	public INodeDestroyable Target
	{
		get
		{
			// A null string is looked up as Guid.Empty.
			Guid id = ((targetGuid != null) ? new Guid(targetGuid) : Guid.Empty);
			return SearchNodeFactory.GetNode<INodeDestroyable>(id);
		}
		set
		{
			targetGuid = value.Get().UniqueId.GetGuid().ToString();
		}
	}

	public override object Clone()
	{
		BuffAggroTarget buffAggroTarget = (BuffAggroTarget)base.Clone();
		buffAggroTarget.targetGuid = targetGuid;
		// Every clone gets END_TURN decrease behaviour, whatever the source had.
		buffAggroTarget.decreaseBehaviour = DECREASE_BEHAVIOUR.END_TURN;
		return buffAggroTarget;
	}
}
