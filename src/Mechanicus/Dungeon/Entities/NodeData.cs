using System;
using System.Collections.Generic;
using ZenveVik.PathFinding;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// Game-state place of a Node: its anchor position and facing are saved, the grid node is a
	/// scene reference and is not. A unit of size N covers N x N grid nodes, from the anchor
	/// toward the top and the right.
	/// </summary>
	[Serializable]
	public class NodeData : ISavedInjectable
	{
		/// <summary>
		/// Carries the scene references over to the loaded object; the grid node is kept only when
		/// the loaded position is still the one it stands on.
		/// </summary>
		void ISavedInjectable.Inject(ISavedInjectable oldObj, ISavedInjectable newObj)
		{
			NodeData oldData = oldObj as NodeData;
			NodeData newData = newObj as NodeData;
			if (oldData == null || newData == null)
			{
				return;
			}
			newData.node = oldData.node;
			if (oldData.gridNode != null && oldData.gridNode.Position == newData.position)
			{
				newData.gridNode = oldData.gridNode;
			}
		}

		public void Init(Node node)
		{
			this.node = node;
		}

		public GridNode GetGridNode()
		{
			return this.gridNode;
		}

		/// <summary>
		/// The anchor position follows the grid node; a null node only clears the reference.
		/// </summary>
		public void SetGridNode(GridNode gridNode)
		{
			this.gridNode = gridNode;
			if (gridNode != null)
			{
				this.position = gridNode.Position;
			}
		}

		public Vector3 GetPosition()
		{
			return this.position;
		}

		/// <summary>
		/// A grid node that does not stand on the new position is dropped.
		/// </summary>
		public void SetPosition(Vector3 position)
		{
			this.position = position;
			if (this.gridNode != null && this.gridNode.Position != position)
			{
				this.gridNode = null;
			}
		}

		public IEnumerable<GridNode> GetGridNodes()
		{
			return GetGridNodes(this.gridNode);
		}

		/// <summary>
		/// The nodes covered with anchor as the bottom-left corner. Nodes missing at the grid's
		/// edge are left out; a null anchor covers nothing.
		/// </summary>
		public IEnumerable<GridNode> GetGridNodes(GridNode anchor)
		{
			List<GridNode> gridNodes = new List<GridNode>();
			if (anchor == null)
			{
				return gridNodes;
			}

			int size = GetSize();
			GridNode rowStart = anchor;
			for (int row = 0; row < size && rowStart != null; row++)
			{
				GridNode current = rowStart;
				for (int column = 0; column < size && current != null; column++)
				{
					gridNodes.Add(current);
					current = current.GetRawNode(GridConfigSquare.right);
				}
				rowStart = rowStart.GetRawNode(GridConfigSquare.top);
			}
			return gridNodes;
		}

		private int GetSize()
		{
			if (this.node == null || this.node.size < 1)
			{
				return 1;
			}
			return this.node.size;
		}

		public Vector3 position;

		/// <summary>
		/// Facing of the node's pivot, written just before a save.
		/// </summary>
		public Vector3 localEulerRotation;

		[NonSerialized]
		private GridNode gridNode;

		[NonSerialized]
		private Node node;
	}
}
