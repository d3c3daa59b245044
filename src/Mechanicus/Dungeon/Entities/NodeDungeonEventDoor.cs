/*
 * Door node event that also records the two rooms it joins, stored in its data so they are saved
 * with it; showing and hiding use the door tasks.
 */
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	public sealed class NodeDungeonEventDoor : NodeDungeonEvent<NodeDungeonEventDoorData, NodeDungeonEventDoor>, INodeDungeonEventDoor, INodeDungeonEvent
	{
		protected override void Prepare()
		{
		}

		protected override void Initialize()
		{
			this.data.Initialize(this);
		}

		protected override Task GetTaskShow(float scale)
		{
			return new TaskINodeDungeonEventDoorShow(this, scale);
		}

		protected override Task GetTaskHide()
		{
			return new TaskINodeDungeonEventDoorHide(this);
		}

		/// <summary>
		/// Kept apart from the event Setup, which leaves room1 and room2 untouched, so both calls
		/// are needed for a fully set door.
		/// </summary>
		void INodeDungeonEventDoor.Setup(Vector2 room1, Vector2 room2)
		{
			this.data.room1 = room1;
			this.data.room2 = room2;
		}

		Vector2 INodeDungeonEventDoor.GetRoom1()
		{
			return this.data.room1;
		}

		Vector2 INodeDungeonEventDoor.GetRoom2()
		{
			return this.data.room2;
		}
	}
}
