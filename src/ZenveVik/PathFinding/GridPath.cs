using System.Collections.Generic;
using System.Linq;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Entities;
using Pathfinding;
using UnityEngine;
using ZenveVik.Utils.BFS;

namespace ZenveVik.PathFinding
{
	/// <summary>
	/// A way over the cells of a grid, from its first cell to its last, with the points a unit
	/// follows along it. The points start on the centres of the cells; the modifiers of a seeker
	/// can smooth them, and points can be added after the last cell.
	/// </summary>
	public class GridPath
	{
		private readonly List<GridNode> nodes = new List<GridNode>();
		private List<Vector3> vectorPath = new List<Vector3>();

		/// <summary>
		/// The way a breadth-first search found from start to destination.
		/// </summary>
		public GridPath(BFSData<GridNode> destination, GridNode start)
		{
			for (BFSData<GridNode> data = destination; data != null; data = data.parentData)
			{
				if (data.node == null || this.nodes.Contains(data.node))
				{
					break;
				}
				this.nodes.Insert(0, data.node);
				if (data.node == start)
				{
					break;
				}
			}

			if (start != null && (this.nodes.Count == 0 || this.nodes[0] != start))
			{
				this.nodes.Insert(0, start);
			}

			ResetVectorPath();
		}

		/// <summary>
		/// The cells of a calculated path of the path-finding graph, found on the grid. A flood
		/// tracer runs from its target back to the flood start, so its path is turned round to
		/// start where the flood did. A failed path gives an empty one.
		/// </summary>
		public GridPath(GridRoom grid, Path path)
		{
			if (grid != null && path != null && !path.error && path.path != null)
			{
				IEnumerable<GraphNode> graphNodes = path is FloodPathTracer ? Enumerable.Reverse(path.path) : path.path;
				foreach (GraphNode graphNode in graphNodes)
				{
					GridNode node = grid.GetNode(graphNode.position);
					if (node != null && (this.nodes.Count == 0 || this.nodes[this.nodes.Count - 1] != node))
					{
						this.nodes.Add(node);
					}
				}
			}

			ResetVectorPath();
		}

		/// <summary>
		/// Finds now the cheapest way the unit can take on the grid from start to end.
		/// </summary>
		public static GridPath CalculatePath(INodeMovable nodeMovable, GridRoom grid, GridNode start, GridNode end)
		{
			if (start == null || end == null || start.graphNode == null || end.graphNode == null)
			{
				return new GridPath(grid, null);
			}

			ABPath path = ABPath.Construct(start.graphNode, end.graphNode);
			if (start.graphNode.Graph != null)
			{
				path.nnConstraint.graphMask = GraphMask.FromGraph(start.graphNode.Graph);
			}
			if (nodeMovable != null)
			{
				path.traversalProvider = nodeMovable.GetTraversalProvider();
			}
			AstarPath.StartPath(path);
			AstarPath.BlockUntilCalculated(path);
			return new GridPath(grid, path);
		}

		private void ResetVectorPath()
		{
			this.vectorPath = this.nodes.Select(node => node.Position).ToList();
		}

		public List<GridNode> GetNodes()
		{
			return new List<GridNode>(this.nodes);
		}

		public int Count
		{
			get { return this.nodes.Count; }
		}

		/// <summary>
		/// The last cell, or null for an empty path.
		/// </summary>
		public GridNode GetLast()
		{
			return this.nodes.Count > 0 ? this.nodes[this.nodes.Count - 1] : null;
		}

		/// <summary>
		/// Length of the points, in world units.
		/// </summary>
		public float GetDistance()
		{
			float distance = 0f;
			for (int i = 1; i < this.vectorPath.Count; i++)
			{
				distance += Vector3.Distance(this.vectorPath[i - 1], this.vectorPath[i]);
			}
			return distance;
		}

		/// <summary>
		/// A copy of the points.
		/// </summary>
		public List<Vector3> GetVectorPath()
		{
			return new List<Vector3>(this.vectorPath);
		}

		/// <summary>
		/// Adds a point after the last one.
		/// </summary>
		public void AddPosition(Vector3 position)
		{
			this.vectorPath.Add(position);
		}

		/// <summary>
		/// Drops the first cell and its point, such as the cell the unit already stands on.
		/// </summary>
		public void RemoveFirst()
		{
			if (this.nodes.Count > 0)
			{
				Vector3 first = this.nodes[0].Position;
				this.nodes.RemoveAt(0);
				if (this.vectorPath.Count > 0 && this.vectorPath[0] == first)
				{
					this.vectorPath.RemoveAt(0);
				}
			}
			else if (this.vectorPath.Count > 0)
			{
				this.vectorPath.RemoveAt(0);
			}
		}

		/// <summary>
		/// Runs the modifiers of the seeker over the points, such as smoothing.
		/// </summary>
		public void ApplyModifiers(Seeker seeker)
		{
			if (seeker == null || this.nodes.Count == 0)
			{
				return;
			}

			ABPath path = ABPath.Construct(this.nodes[0].graphNode, GetLast().graphNode);
			path.path = this.nodes.Select(node => node.graphNode).ToList();
			path.vectorPath = new List<Vector3>(this.vectorPath);
			seeker.PostProcess(path);
			this.vectorPath = new List<Vector3>(path.vectorPath);
		}
	}
}
