/*
 * Data for the default node event; its Initialize hook does nothing.
 */
using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	[Serializable]
	public class NodeDungeonEventDefaultData : NodeDungeonEventData<NodeDungeonEventDefault>
	{
		public override void Initialize(NodeDungeonEventDefault nodeEvent)
		{
		}
	}
}
