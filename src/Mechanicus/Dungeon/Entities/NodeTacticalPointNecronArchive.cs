/*
 * Presents a necron archive on the grid both as a tactical-point source and as a node that
 * servoskulls can follow. The tactical point and the collecting live in the data object, and the
 * archive only forwards to it. Servoskulls that follow it are placed at its container plus an
 * offset picked by their index, and they turn to face its pivot. It registers only in the
 * collectables search list, and it saves its data and its node's data as two indexed entries.
 */
using System.Collections.Generic;
using Mechanicus.Data.Entities;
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
	/// A necron archive from which techpriests and their servoskulls extract cognition points. A
	/// servoskull sent to it hovers over its container while it extracts.
	/// </summary>
	[RequireComponent(typeof(Node))]
	public sealed class NodeTacticalPointNecronArchive : SerializedMonoBehaviour, IPreparable, INodeTacticalPointCollectable, INodeServoskullFollowable, ISaveable
	{
		[OdinSerialize]
		[BoxGroup("Data", true, false, 0)]
		[HideLabel]
		public NodeTacticalPointNecronArchiveData data = new NodeTacticalPointNecronArchiveData();

		/// <summary>
		/// Parent of the servoskulls sent to the archive; the archive itself when unset.
		/// </summary>
		[SerializeField] private Transform servoskullContainer;

		/// <summary>
		/// One offset per follow place. The default holds a single place two units above the
		/// container, which every index then shares.
		/// </summary>
		[SerializeField] private List<Vector3> servoskullOffsets = new List<Vector3> { new Vector3(0f, 2f, 0f) };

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

		private void OnDestroy()
		{
			((INode)this).Despawn();
		}

		void IPreparable.Prepare()
		{
			node = GetComponent<Node>();
		}

		public int GetTacticalPoint()
		{
			return data.tacticalPoint;
		}

		public int Collect(int nb)
		{
			// Forwards to the data, so the amount returned is whatever the data's Collect gives
			// back.
			return data.Collect(nb);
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
			set
			{
				data = value as NodeTacticalPointNecronArchiveData;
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

		public void RefreshSearch()
		{
			Search.INodeTacticalPointCollectables.Add(this);
		}

		void INode.Despawn()
		{
			// Paired with RefreshSearch and called from OnDestroy, so a destroyed archive leaves
			// the collectables list.
			Search.INodeTacticalPointCollectables.Remove(this);
		}

		public Transform GetPoint(string name)
		{
			NodeRenderer3D nodeRenderer = GetNodeRenderer();
			Transform point = nodeRenderer != null ? nodeRenderer.GetPoint(name) : null;
			// Never null: a missing renderer or point falls back to the archive's own transform.
			return point != null ? point : transform;
		}

		public Vector3 GetCenterPosition()
		{
			return Node.GetCenterPosition();
		}
		#endregion

		#region INodeServoskullFollowable Implementation
		public Transform GetContainer()
		{
			return servoskullContainer != null ? servoskullContainer : transform;
		}

		public Vector3 GetOffset(int index)
		{
			if (servoskullOffsets == null || servoskullOffsets.Count == 0)
			{
				// With no offsets at all, every index gets the spot two units up.
				return Vector3.up * 2f;
			}
			int count = servoskullOffsets.Count;
			// The double modulo wraps any index, negatives included: with three offsets, index 4
			// gives (4 % 3 + 3) % 3 = 1, and index -1 gives (-1 + 3) % 3 = 2.
			return servoskullOffsets[((index % count) + count) % count];
		}

		/// <summary>
		/// Servoskulls face the archive itself.
		/// </summary>
		public Transform GetLookAtTarget(int index)
		{
			return GetPivot();
		}
		#endregion

		#region ISaveable Implementation
		IEnumerable<ISavedInjectable> ISaveable.GetData()
		{
			yield return data;
			yield return Node.data;
		}

		void ISaveable.Inject(int index, ISavedInjectable savedData)
		{
			// Index 0 is the archive data and 1 the node data, matching the order in which GetData
			// yields them.
			if (index == 0)
			{
				savedData.Inject(data, savedData);
				data = savedData as NodeTacticalPointNecronArchiveData;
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
