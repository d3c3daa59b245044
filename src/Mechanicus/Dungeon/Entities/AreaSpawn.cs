/*
 * Turns a spawn area's saved cell coordinates into live grid nodes and forwards its other node
 * queries to the Node component on the same object. RefreshGridNode rebuilds gridNodes from
 * data.gridNodeCoordinates on the battle's 1x1 grid, and GetGridNodes returns that list, so it
 * stays empty until a refresh runs once the grid exists. RefreshSearch adds the area to
 * Search.IAreaSpawns, and despawning, also run from OnDestroy, removes it.
 */
using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Level;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using ZenveVik.Engine3D;
using ZenveVik.Interfaces.Triggers;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// An area of a battle room where the Mechanicus deploy their units, set on the map by its
	/// AreaSpawnDataMb. Its grid nodes are looked up on the battle's 1x1 grid; cells off the grid
	/// are left out.
	/// </summary>
	[RequireComponent(typeof(Node))]
	public sealed class AreaSpawn : SerializedMonoBehaviour, IPreparable, IAreaSpawn
	{
		[OdinSerialize]
		[BoxGroup("Data", true, false, 0)]
		[HideLabel]
		[DisableInEditorMode]
		[DisableInPlayMode]
		public AreaSpawnData data = new AreaSpawnData();

		/// <summary>
		/// Only RefreshGridNode fills this; GetGridNodes reads it instead of the node data.
		/// </summary>
		private readonly List<GridNode> gridNodes = new List<GridNode>();

		private Node node;

		public Node Node
		{
			get
			{
				// Looked up lazily, so the property works even before Prepare has run.
				if (node == null)
				{
					node = GetComponent<Node>();
				}
				return node;
			}
		}

		private void OnDestroy()
		{
			((INode)this).Despawn();
		}

		void IPreparable.Prepare()
		{
			node = GetComponent<Node>();
		}

		#region IAreaSpawn Implementation
		public void RefreshGridNode()
		{
			// Cleared first, so a missing manager or grid leaves no nodes rather than stale ones.
			gridNodes.Clear();
			if (BattleManager.GridManager == null)
			{
				return;
			}

			GridRoom grid = BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_1x1);
			if (grid == null)
			{
				return;
			}

			foreach (Vector3 coordinate in data.gridNodeCoordinates)
			{
				GridNode gridNode = grid.GetNode(coordinate);
				// Coordinates off the grid give null and are skipped, and coordinates on the same
				// node add it once; for example, three coordinates with one off the grid and two
				// on one cell give one node.
				if (gridNode != null && !gridNodes.Contains(gridNode))
				{
					gridNodes.Add(gridNode);
				}
			}
		}
		#endregion

		#region INode Implementation
		public Node Get()
		{
			return Node;
		}

		object INode.Data
		{
			get
			{
				return data;
			}
			set
			{
				data = value as AreaSpawnData;
			}
		}

		public Transform GetPivot()
		{
			return Node.pivot;
		}

		public GridNode GridNode
		{
			get
			{
				return Node.data.GetGridNode();
			}
			set
			{
				Node.data.SetGridNode(value);
			}
		}

		/// <summary>
		/// The grid nodes of the area, as last found by RefreshGridNode.
		/// </summary>
		public IEnumerable<GridNode> GetGridNodes()
		{
			return gridNodes;
		}

		public IEnumerable<GridNode> GetGridNodes(GridNode gridNode)
		{
			return Node.data.GetGridNodes(gridNode);
		}

		public Vector3 Position
		{
			get
			{
				return Node.data.GetPosition();
			}
			set
			{
				Node.data.SetPosition(value);
			}
		}

		public int GetSize()
		{
			return Node.size;
		}

		public NodeRenderer3D GetNodeRenderer()
		{
			return Node.nodeRenderer;
		}

		public void RefreshSearch()
		{
			Search.IAreaSpawns.Add(this);
		}

		void INode.Despawn()
		{
			Search.IAreaSpawns.Remove(this);
		}

		public Transform GetPoint(string name)
		{
			NodeRenderer3D nodeRenderer = GetNodeRenderer();
			Transform point = nodeRenderer != null ? nodeRenderer.GetPoint(name) : null;
			// Falls back to this object's transform when there is no renderer or no point of that
			// name.
			return point != null ? point : transform;
		}

		public Vector3 GetCenterPosition()
		{
			return Node.GetCenterPosition();
		}
		#endregion
	}
}
