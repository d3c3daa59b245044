using System;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.Data.Grid
{
	/// <summary>
	/// The grids of the battle room, one for each path-finding graph the room uses: units walk on
	/// Grid_1x1, servoskulls fly on Grid_Flying. A grid is the graph named after it, or else the
	/// graph at its index. Scan builds the graphs anew; InitGrids then builds the cells over them.
	/// </summary>
	public class GridManager : MonoBehaviour
	{
		public enum GRID
		{
			Grid_1x1 = 0,
			Grid_Flying = 1
		}

		/// <summary>
		/// World size of a cell of every grid.
		/// </summary>
		public const float NODE_SIZE = 1f;

		/// <summary>
		/// The path-finding object of the room; the active one when not set.
		/// </summary>
		[SerializeField]
		private AstarPath astarPath;

		private readonly Dictionary<GRID, GridRoom> grids = new Dictionary<GRID, GridRoom>();

		private AstarPath GetAstarPath()
		{
			return this.astarPath != null ? this.astarPath : AstarPath.active;
		}

		/// <summary>
		/// The graph a grid stands on, or null when the room has none for it.
		/// </summary>
		public NavGraph GetGraph(GRID grid)
		{
			AstarPath path = GetAstarPath();
			if (path == null || path.data == null || path.data.graphs == null)
			{
				return null;
			}

			string graphName = grid.ToString();
			NavGraph byName = path.data.FindGraph(graph => graph.name == graphName);
			if (byName != null)
			{
				return byName;
			}

			int index = (int) grid;
			NavGraph[] graphs = path.data.graphs;
			return index >= 0 && index < graphs.Length ? graphs[index] : null;
		}

		/// <summary>
		/// The cells of the grid; built again when its graph was scanned since. Null when the room
		/// has no graph for it.
		/// </summary>
		public GridRoom GetGrid(GRID grid)
		{
			GridRoom gridRoom;
			NavGraph graph = GetGraph(grid);
			if (this.grids.TryGetValue(grid, out gridRoom) && graph != null && gridRoom.GetGraph() == graph && !gridRoom.IsOutdated())
			{
				return gridRoom;
			}

			if (graph == null)
			{
				this.grids.Remove(grid);
				return null;
			}

			gridRoom = new GridRoom(graph, new GridConfigSquare(GetNodeSize(graph)));
			this.grids[grid] = gridRoom;
			return gridRoom;
		}

		/// <summary>
		/// The mask that keeps a path search on the grid's graph.
		/// </summary>
		public GraphMask GetGraphMask(GRID grid)
		{
			NavGraph graph = GetGraph(grid);
			if (graph == null)
			{
				return GraphMask.FromGraphIndex((uint) (int) grid);
			}
			return GraphMask.FromGraph(graph);
		}

		/// <summary>
		/// Builds every graph of the room anew, then their cells. Cells found before the scan are
		/// no longer part of any grid.
		/// </summary>
		public void Scan()
		{
			AstarPath path = GetAstarPath();
			if (path != null)
			{
				path.Scan();
			}
			InitGrids();
		}

		/// <summary>
		/// Builds the cells over the graphs as they are now. A grid whose graph was not scanned
		/// again keeps its cells, so the nodes standing on them stay on the grid.
		/// </summary>
		public void InitGrids()
		{
			foreach (GRID grid in Enum.GetValues(typeof(GRID)))
			{
				GetGrid(grid);
			}
		}

		/// <summary>
		/// The centres of the cells covered by the cubes under the container. Each child is a
		/// 1x1x1 cube scaled to the area it marks; the cells are read on the ground plane, one for
		/// every NODE_SIZE of its scale. An empty list for a missing container.
		/// </summary>
		public static List<Vector3> GetGridNodeCoordinates(GameObject boundsContainer)
		{
			List<Vector3> coordinates = new List<Vector3>();
			if (boundsContainer == null)
			{
				return coordinates;
			}

			HashSet<Vector3> found = new HashSet<Vector3>();
			foreach (Transform cube in boundsContainer.transform)
			{
				Vector3 scale = cube.lossyScale;
				Vector3 size = new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z));
				Vector3 min = cube.position - size * 0.5f;
				int countX = Mathf.Max(1, Mathf.RoundToInt(size.x / NODE_SIZE));
				int countZ = Mathf.Max(1, Mathf.RoundToInt(size.z / NODE_SIZE));
				for (int x = 0; x < countX; x++)
				{
					for (int z = 0; z < countZ; z++)
					{
						Vector3 coordinate = new Vector3(
							min.x + (x + 0.5f) * NODE_SIZE,
							cube.position.y,
							min.z + (z + 0.5f) * NODE_SIZE);
						if (found.Add(coordinate))
						{
							coordinates.Add(coordinate);
						}
					}
				}
			}
			return coordinates;
		}

		private static float GetNodeSize(NavGraph graph)
		{
			GridGraph gridGraph = graph as GridGraph;
			return gridGraph != null && gridGraph.nodeSize > 0f ? gridGraph.nodeSize : NODE_SIZE;
		}
	}
}
