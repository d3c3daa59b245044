/*
 * Hands its grid calls to the Node beside it and keeps its own NodeBarrierData. Awake fills that
 * data with the cells of the bounds container. RefreshSearch adds the barrier to its search list,
 * and Despawn, run on destroy, takes it out through RemoveFromSearch, which a subclass overrides
 * to use another list. The save gives two records: the barrier data at index 0 and the node data
 * at index 1. Inject lets each loaded record take over what it lacks, then replaces the live one.
 */
using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Saves;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using ZenveVik.Engine3D;
using ZenveVik.Interfaces.Triggers;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A necron energy barrier standing in a room: the Mechanicus cannot deploy or walk on the
	/// cells it blocks while it stands.
	/// </summary>
	[RequireComponent(typeof(Node))]
	public class NodeBarrier : SerializedMonoBehaviour, IPreparable, INode, ISaveable
	{
		[OdinSerialize]
		[BoxGroup("Data", true, false, 0)]
		[HideLabel]
		[DisableInEditorMode]
		[DisableInPlayMode]
		public NodeBarrierData data = new NodeBarrierData();

		/// <summary>
		/// Holds the scaled 1x1x1 cubes that give the cells the barrier blocks.
		/// </summary>
		[SerializeField]
		private GameObject boundsContainer;

		/// <summary>
		/// Filled by Prepare, or on the first read of the Node property.
		/// </summary>
		private Node node;

		public Node Node
		{
			get
			{
				if (node == null)
				{
					node = GetComponent<Node>();
				}
				return node;
			}
		}

		/// <summary>
		/// Leaving the list on destroy keeps searches from returning a destroyed barrier.
		/// </summary>
		private void OnDestroy()
		{
			((INode)this).Despawn();
		}

		void IPreparable.Prepare()
		{
			node = GetComponent<Node>();
		}

		private void Awake()
		{
			// The cells are computed in Awake, so they are valid only at runtime.
			data.Setup(boundsContainer);
		}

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
			// A value of any other type leaves data null.
			set
			{
				data = value as NodeBarrierData;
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

		public IEnumerable<GridNode> GetGridNodes()
		{
			return Node.data.GetGridNodes();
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

		/// <summary>
		/// RefreshSearch and RemoveFromSearch are overridden together, so the barrier always leaves
		/// the same list it joined.
		/// </summary>
		public virtual void RefreshSearch()
		{
			Search.NodeBarriers.Add(this);
		}

		protected virtual void RemoveFromSearch()
		{
			Search.NodeBarriers.Remove(this);
		}

		void INode.Despawn()
		{
			RemoveFromSearch();
		}

		public Transform GetPoint(string name)
		{
			NodeRenderer3D nodeRenderer = GetNodeRenderer();
			Transform point = nodeRenderer != null ? nodeRenderer.GetPoint(name) : null;
			// With no renderer or no point of that name, the barrier's own transform is used.
			return point != null ? point : transform;
		}

		public Vector3 GetCenterPosition()
		{
			return Node.GetCenterPosition();
		}
		#endregion

		#region ISaveable Implementation
		/// <summary>
		/// The yield order sets the index that Inject receives.
		/// </summary>
		IEnumerable<ISavedInjectable> ISaveable.GetData()
		{
			yield return data;
			yield return Node.data;
		}

		void ISaveable.Inject(int index, ISavedInjectable savedData)
		{
			if (index == 0)
			{
				// The loaded record is given the live one as the old object. A save with no cells
				// thus gets the scene's cells back before it replaces the live data.
				savedData.Inject(data, savedData);
				data = savedData as NodeBarrierData;
			}
			if (index == 1)
			{
				savedData.Inject(Node.data, savedData);
				Node.data = savedData as NodeData;
			}
		}

		bool ISaveable.IsSaveable()
		{
			return Node != null;
		}
		#endregion
	}
}
