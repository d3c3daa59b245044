/*
 * Places a sarcophagus on the level grid as an interactive node whose state lives in
 * NodeSarcophagusData: isActive, switched by SetActive, and isUsed. CanExecute combines the two
 * flags. Most node members forward to the Node component on the same object. RefreshSearch and
 * Despawn add it to and remove it from Search.INodeInteractives. Saving stores data and then the
 * node's data, which are restored by that index.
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
	/// A necron sarcophagus guarding lord Ekropis: while one is active and can still be used, the
	/// lord stays inactive. It is used up once it has been used.
	/// </summary>
	[RequireComponent(typeof(Node))]
	public sealed class NodeSarcophagus : SerializedMonoBehaviour, IPreparable, INodeInteractive, ISaveable
	{
		[OdinSerialize]
		[BoxGroup("Data", true, false, 0)]
		[HideLabel]
		[DisableInEditorMode]
		[DisableInPlayMode]
		public NodeSarcophagusData data = new NodeSarcophagusData();

		private Node node;

		/// <summary>
		/// Fetched lazily and cached, so it works before Prepare runs.
		/// </summary>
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
		/// Removes the sarcophagus from Search.INodeInteractives when the object is destroyed.
		/// </summary>
		private void OnDestroy()
		{
			((INode)this).Despawn();
		}

		void IPreparable.Prepare()
		{
			node = GetComponent<Node>();
		}

		public bool IsActive()
		{
			return data.isActive;
		}

		public void SetActive(bool value)
		{
			data.isActive = value;
		}

		/// <summary>
		/// Whether the sarcophagus can still be used.
		/// </summary>
		public bool CanExecute()
		{
			// True only when the sarcophagus is active and not used. For example, isActive true
			// with isUsed true gives false, and so does isActive false whatever isUsed holds.
			return data.isActive && !data.isUsed;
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
				data = value as NodeSarcophagusData;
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
			Search.INodeInteractives.Add(this);
		}

		void INode.Despawn()
		{
			Search.INodeInteractives.Remove(this);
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

		#region ISaveable Implementation
		/// <summary>
		/// Yields the sarcophagus data at index 0 and the node data at index 1, the indices Inject
		/// expects.
		/// </summary>
		IEnumerable<ISavedInjectable> ISaveable.GetData()
		{
			yield return data;
			yield return Node.data;
		}

		void ISaveable.Inject(int index, ISavedInjectable savedData)
		{
			// The sarcophagus data's Inject does nothing, so the saved flags simply replace data.
			// Index 1 goes through the node data's own Inject first.
			if (index == 0)
			{
				savedData.Inject(data, savedData);
				data = savedData as NodeSarcophagusData;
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
