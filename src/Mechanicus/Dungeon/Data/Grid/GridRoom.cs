using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using ZenveVik.PathFinding;
using GridNode = ZenveVik.PathFinding.GridNode;

namespace Mechanicus.Dungeon.Data.Grid
{
	/// <summary>
	/// The cells of one path-finding graph of the battle room. Each node of the graph gets one
	/// cell, built when the grid is made, so a grid must be made again after its graph is scanned.
	/// </summary>
	public class GridRoom
	{
		private readonly NavGraph graph;
		private readonly IGridConfig config;
		private readonly List<GridNode> nodes = new List<GridNode>();
		private readonly Dictionary<GraphNode, GridNode> nodesByGraphNode = new Dictionary<GraphNode, GridNode>();

		public GridRoom(NavGraph graph, IGridConfig config)
		{
			this.graph = graph;
			this.config = config;
			if (graph == null)
			{
				return;
			}

			graph.GetNodes(graphNode =>
			{
				GridNode node = new GridNode(graphNode, config, GetNode);
				this.nodes.Add(node);
				this.nodesByGraphNode[graphNode] = node;
			});
		}

		public NavGraph GetGraph()
		{
			return this.graph;
		}

		/// <summary>
		/// Every cell of the grid, in the order of its graph.
		/// </summary>
		public List<GridNode> GetNodes()
		{
			return new List<GridNode>(this.nodes);
		}

		/// <summary>
		/// The cell of the graph node, or null when the node is not one of this grid's.
		/// </summary>
		public GridNode GetNode(GraphNode graphNode)
		{
			GridNode node;
			if (graphNode != null && this.nodesByGraphNode.TryGetValue(graphNode, out node))
			{
				return node;
			}
			return null;
		}

		/// <summary>
		/// The cell under the world position, or null outside the grid. Height is not looked at.
		/// </summary>
		public GridNode GetNode(Vector3 position)
		{
			GridGraph gridGraph = this.graph as GridGraph;
			if (gridGraph != null)
			{
				return GetNode(gridGraph.GetNodeAt(position));
			}

			// Graphs that are not laid out as a grid: the closest cell, if the position falls
			// inside it.
			Vector3 size = this.config != null ? this.config.GetNodeSize() : Vector3.one;
			GridNode best = null;
			float bestDistance = float.MaxValue;
			foreach (GridNode node in this.nodes)
			{
				Vector3 delta = node.Position - position;
				if (Mathf.Abs(delta.x) > size.x * 0.5f || Mathf.Abs(delta.z) > size.z * 0.5f)
				{
					continue;
				}
				delta.y = 0f;
				float distance = delta.sqrMagnitude;
				if (distance < bestDistance)
				{
					bestDistance = distance;
					best = node;
				}
			}
			return best;
		}

		/// <summary>
		/// True once the graph was scanned again after the cells were built: the cells then stand
		/// on graph nodes the graph no longer has.
		/// </summary>
		public bool IsOutdated()
		{
			if (this.graph == null)
			{
				return false;
			}
			if (this.nodes.Count == 0)
			{
				return this.graph.CountNodes() > 0;
			}
			return this.nodes[0].graphNode == null || this.nodes[0].graphNode.Graph != this.graph;
		}
	}
}
