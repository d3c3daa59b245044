/*
 * Makes a flying platform a grid node: most INode members forward to the required Node component
 * and its node data, while the platform's own data holds the path state. Carried nodes are
 * searched under the node container each time they are asked for. RefreshSearch adds the platform
 * to three search containers, and Despawn, also run on destroy, takes it out of the same three.
 * Saving yields the platform data then the node data, and Inject uses that order as its index.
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
	/// A platform flying along a path through the room, carrying the nodes set under its node
	/// container.
	/// </summary>
	[RequireComponent(typeof(Node))]
	public sealed class FlyingPlatform : SerializedMonoBehaviour, IPreparable, INode, INodeContainer, IPlatform, ISaveable
	{
		/// <summary>
		/// Read-only in the inspector; a load swaps in the saved object at index 0.
		/// </summary>
		[OdinSerialize]
		[BoxGroup("Data", true, false, 0)]
		[HideLabel]
		[DisableInEditorMode]
		[DisableInPlayMode]
		public FlyingPlatformData data = new FlyingPlatformData();

		/// <summary>
		/// Parent of the nodes that travel with the platform.
		/// </summary>
		[Required]
		public Transform nodeContainer;

		private Node node;

		public Node Node
		{
			get
			{
				// Fetched on first use so calls made before Prepare still work.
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

		#region INodeContainer Implementation
		public Transform GetContainer()
		{
			return nodeContainer != null ? nodeContainer : transform;
		}

		/// <summary>
		/// The nodes carried, inactive ones included; the platform's own node is not one of them.
		/// </summary>
		public IEnumerable<Node> GetNodes()
		{
			// The search includes inactive children and the container itself; with no container
			// set it starts at the platform's transform, whose own Node the check below skips.
			foreach (Node child in GetContainer().GetComponentsInChildren<Node>(true))
			{
				if (child != Node)
				{
					yield return child;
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
				data = value as FlyingPlatformData;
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
			Search.FlyingPlatforms.Add(this);
			Search.IPlatforms.Add(this);
			Search.INodeContainers.Add(this);
		}

		void INode.Despawn()
		{
			Search.FlyingPlatforms.Remove(this);
			Search.IPlatforms.Remove(this);
			Search.INodeContainers.Remove(this);
		}

		public Transform GetPoint(string name)
		{
			NodeRenderer3D nodeRenderer = GetNodeRenderer();
			Transform point = nodeRenderer != null ? nodeRenderer.GetPoint(name) : null;
			// Falls back to the platform's transform when there is no renderer or no point with
			// that name.
			return point != null ? point : transform;
		}

		public Vector3 GetCenterPosition()
		{
			return Node.GetCenterPosition();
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
			if (index == 0)
			{
				// Before the swap, the saved data takes the current path when the save holds none.
				savedData.Inject(data, savedData);
				data = savedData as FlyingPlatformData;
			}
			if (index == 1)
			{
				savedData.Inject(Node.data, savedData);
				Node.data = savedData as NodeData;
			}
		}

		bool ISaveable.IsSaveable()
		{
			// Not saved once the Node component is gone.
			return Node != null;
		}
		#endregion
	}
}
