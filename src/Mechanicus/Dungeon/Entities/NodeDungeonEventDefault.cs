/*
 * Default node event: preparation does nothing, initialization passes itself to its data, and the
 * show and hide tasks are the default event tasks, with show taking the scale.
 */
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	public sealed class NodeDungeonEventDefault : NodeDungeonEvent<NodeDungeonEventDefaultData, NodeDungeonEventDefault>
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
			return new TaskINodeDungeonEventDefaultShow(this, scale);
		}

		protected override Task GetTaskHide()
		{
			return new TaskINodeDungeonEventDefaultHide(this);
		}
	}
}
