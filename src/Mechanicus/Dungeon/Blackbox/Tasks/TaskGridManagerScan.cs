using System.Collections;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Entities;
using ZenveVik.PathFinding;
using ZenveVik.Utils.YieldInstruction;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Builds the path-finding grids of the battle room anew, from the room as it stands now (its
	/// layout, props and barriers), then puts the units, props and spawn areas back on the cells of
	/// the new grid: cells found before the scan belong to no grid any more.
	/// </summary>
	public class TaskGridManagerScan : TaskItem<GridManager>, ITaskInstant
	{
		public TaskGridManagerScan(GridManager gridManager) : base(gridManager)
		{
		}

		public override IEnumerator Execute()
		{
			if (item == null)
			{
				yield break;
			}

			item.Scan();

			// The graphs are read on the next frame, once the scan is over.
			yield return new CustomWaitForNextFrame();

			GridRoom grid = item.GetGrid(GridManager.GRID.Grid_1x1);
			if (grid != null)
			{
				foreach (INodeDestroyable nodeDestroyable in Search.INodeDestroyables.GetAll())
				{
					Anchor(grid, nodeDestroyable);
				}

				foreach (INodeTacticalPointCollectable nodeTacticalPointCollectable in Search.INodeTacticalPointCollectables.GetAll())
				{
					Anchor(grid, nodeTacticalPointCollectable);
				}

				// Servoskulls fly above the cell they stand on; their moves start from it.
				foreach (NodeServoskull nodeServoskull in Search.NodeServoskull.GetAll())
				{
					Anchor(grid, nodeServoskull);
				}
			}

			foreach (IAreaSpawn areaSpawn in Search.IAreaSpawns.GetAll())
			{
				areaSpawn.RefreshGridNode();
			}
		}

		/// <summary>
		/// A node off the grid (a unit parked out of the battle) keeps no cell.
		/// </summary>
		private static void Anchor(GridRoom grid, INode node)
		{
			if (node == null || node.Get() == null)
			{
				return;
			}

			GridNode gridNode = grid.GetNode(node.Position);
			node.GridNode = gridNode;
		}
	}
}
