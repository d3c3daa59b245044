/*
 * Node event with no visible content: preparation does nothing, initialization hands itself to its
 * data, and showing and hiding use the empty-event tasks, with the scale unused.
 */
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	public sealed class NodeDungeonEventEmpty : NodeDungeonEvent<NodeDungeonEventEmptyData, NodeDungeonEventEmpty>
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
			return new TaskINodeDungeonEventEmptyShow(this);
		}

		protected override Task GetTaskHide()
		{
			return new TaskINodeDungeonEventEmptyHide(this);
		}
	}
}
