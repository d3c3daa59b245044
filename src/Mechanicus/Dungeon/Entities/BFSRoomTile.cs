/*
 * Runs the generic breadth-first search over room tiles from a starting tile, adding no setup and
 * no extra nodes, so neighbours come only from the base search.
 */
using System.Collections.Generic;
using ZenveVik;
using ZenveVik.PathFinding;
using ZenveVik.Utils.BFS;
using Mechanicus.Dungeon;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Level;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	public class BFSRoomTile : BFS<RoomTile>
	{
		public BFSRoomTile(RoomTile start) : base(start)
		{
		}

		protected override void Setup()
		{
		}

		protected override IEnumerable<RoomTile> GetAdditionnalNodes(BFSData<RoomTile> data)
		{
			yield break;
		}
	}
}
