/*
 * Data for the empty node event; its Initialize hook does nothing.
 */
using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	[Serializable]
	public class NodeDungeonEventEmptyData : NodeDungeonEventData<NodeDungeonEventEmpty>
	{
		public override void Initialize(NodeDungeonEventEmpty nodeEvent)
		{
		}
	}
}
