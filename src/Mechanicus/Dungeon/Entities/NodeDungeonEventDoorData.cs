/*
 * Door event data adding the two room positions; Initialize does nothing.
 */
using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	[Serializable]
	public class NodeDungeonEventDoorData : NodeDungeonEventData<NodeDungeonEventDoor>
	{
		public override void Initialize(NodeDungeonEventDoor nodeEvent)
		{
		}

		public Vector2 room1;

		public Vector2 room2;
	}
}
