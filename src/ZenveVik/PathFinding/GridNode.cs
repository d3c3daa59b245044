using System;
using System.Collections.Generic;
using UnityEngine;
using ZenveVik.Utils.BFS;
using GraphNode = Pathfinding.GraphNode;

namespace ZenveVik.PathFinding
{
	/// <summary>
	/// A cell of a grid, over the node of the path-finding graph at the same place. Its neighbours
	/// are the cells the grid has in each direction of its config, whether they can be walked on
	/// or not; searches filter them with their own constraints.
	/// </summary>
	public class GridNode : IBFSNode<GridNode>
	{
		/// <summary>
		/// The path-finding node of the cell.
		/// </summary>
		public readonly GraphNode graphNode;

		private readonly IGridConfig config;
		private readonly Func<Vector3, GridNode> getNode;
		private readonly Vector3 position;

		/// <param name="getNode">Gives the cell of the grid at a world position, or null.</param>
		public GridNode(GraphNode graphNode, IGridConfig config, Func<Vector3, GridNode> getNode)
		{
			this.graphNode = graphNode;
			this.config = config;
			this.getNode = getNode;
			this.position = graphNode != null ? graphNode.position : Vector3.zero;
		}

		/// <summary>
		/// World position of the centre of the cell.
		/// </summary>
		public Vector3 Position
		{
			get { return this.graphNode != null ? this.graphNode.position : this.position; }
		}

		/// <summary>
		/// Whether units can stand on the cell.
		/// </summary>
		public bool Walkable
		{
			get { return this.graphNode != null && this.graphNode.Walkable; }
		}

		public IGridConfig GetConfig()
		{
			return this.config;
		}

		/// <summary>
		/// The cell next to this one in the direction, walkable or not; null outside the grid.
		/// </summary>
		public GridNode GetRawNode(IGridNodeDirection direction)
		{
			if (direction == null || this.getNode == null)
			{
				return null;
			}

			Vector3 offset = direction.GetOffset();
			Vector3 size = this.config != null ? this.config.GetNodeSize() : Vector3.one;
			GridNode node = this.getNode(Position + Vector3.Scale(offset, size));
			return node == this ? null : node;
		}

		/// <summary>
		/// The cells next to this one, one in each direction of the grid config.
		/// </summary>
		public IEnumerable<GridNode> GetRawNodes()
		{
			if (this.config == null)
			{
				yield break;
			}

			foreach (IGridNodeDirection direction in this.config.GetAvailableDirection())
			{
				GridNode node = GetRawNode(direction);
				if (node != null)
				{
					yield return node;
				}
			}
		}

		public Vector3 GetPosition()
		{
			return Position;
		}

		public HashSet<GridNode> GetBFSConnectedNodes()
		{
			return new HashSet<GridNode>(GetRawNodes());
		}

		public override string ToString()
		{
			return "GridNode " + Position + (Walkable ? "" : " (blocked)");
		}
	}
}
