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
	/// The throne of a necron lord in its room. The units bound to the throne come with it: they
	/// are not saved with the battle, since the throne brings them back.
	/// </summary>
	[RequireComponent(typeof(Node))]
	public sealed class NodeThrone : SerializedMonoBehaviour, IPreparable, INode
	{
		/// <summary>
		/// The units bound to the throne.
		/// </summary>
		[SerializeField]
		private List<GameObject> lords = new List<GameObject>();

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

		/// <summary>
		/// Whether the unit with that scene guid is bound to the throne; Guid.Empty never is.
		/// </summary>
		public bool HasLord(System.Guid guid)
		{
			if (guid == System.Guid.Empty)
			{
				return false;
			}

			foreach (GameObject lord in lords)
			{
				if (lord == null)
				{
					continue;
				}

				UniqueId uniqueId = lord.GetComponent<UniqueId>();
				if (uniqueId != null && uniqueId.GetGuid() == guid)
				{
					return true;
				}
			}

			return false;
		}

		#region INode Implementation
		public Node Get()
		{
			return Node;
		}

		/// <summary>
		/// The throne keeps no state of its own to save.
		/// </summary>
		object INode.Data
		{
			get
			{
				return null;
			}
			set
			{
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
			Search.NodeThrones.Add(this);
		}

		void INode.Despawn()
		{
			Search.NodeThrones.Remove(this);
		}

		public Transform GetPoint(string name)
		{
			NodeRenderer3D nodeRenderer = GetNodeRenderer();
			Transform point = nodeRenderer != null ? nodeRenderer.GetPoint(name) : null;
			return point != null ? point : transform;
		}

		public Vector3 GetCenterPosition()
		{
			return Node.GetCenterPosition();
		}
		#endregion
	}
}
