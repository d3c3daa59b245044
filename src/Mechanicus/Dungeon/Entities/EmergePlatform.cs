using System.Collections.Generic;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Tasks;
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
	/// A platform hidden under the floor with the nodes under its container. Activated, it comes up
	/// into the current room and brings those nodes into play.
	/// </summary>
	[RequireComponent(typeof(Node))]
	public sealed class EmergePlatform : SerializedMonoBehaviour, IPreparable, INodeInteractive, INodeContainer, IPlatform, INodeSaveable
	{
		[OdinSerialize]
		[BoxGroup("Data", true, false, 0)]
		[HideLabel]
		public EmergePlatformData data = new EmergePlatformData();

		/// <summary>
		/// Parent of the nodes that come up with the platform.
		/// </summary>
		[Required]
		[SerializeField]
		private Transform nodeContainer;

		private Node node;

		/// <summary>
		/// The nodes the platform carries, kept once they leave the container for the room.
		/// </summary>
		private readonly List<Node> carriedNodes = new List<Node>();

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

		private void Awake()
		{
			// Unless set otherwise on the platform, it comes up where it was placed.
			if (data.Position == Vector3.zero)
			{
				data.Position = transform.position;
			}
			GetNodes();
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
		/// The task bringing the platform up.
		/// </summary>
		public TaskEmergePlatformActivate GetTaskActivate()
		{
			return new TaskEmergePlatformActivate(this);
		}

		public void SetEmerged(bool isEmerged)
		{
			data.isEmerged = isEmerged;
		}

		#region INodeContainer Implementation
		public Transform GetContainer()
		{
			return nodeContainer != null ? nodeContainer : transform;
		}

		/// <summary>
		/// The nodes carried, inactive ones included; the platform's own node is not one of them.
		/// Those that went into the room once it came up are still listed.
		/// </summary>
		public IEnumerable<Node> GetNodes()
		{
			foreach (Node child in GetContainer().GetComponentsInChildren<Node>(true))
			{
				if (child != Node && !carriedNodes.Contains(child))
				{
					carriedNodes.Add(child);
				}
			}
			carriedNodes.RemoveAll(carried => carried == null);
			return new List<Node>(carriedNodes);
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
				data = value as EmergePlatformData;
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
			Search.IPlatforms.Add(this);
			Search.INodeContainers.Add(this);
			Search.INodeSaveables.Add(this);
		}

		void INode.Despawn()
		{
			Search.INodeInteractives.Remove(this);
			Search.IPlatforms.Remove(this);
			Search.INodeContainers.Remove(this);
			Search.INodeSaveables.Remove(this);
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

		#region ISaveable, INodeSaveable Implementation
		IEnumerable<ISavedInjectable> ISaveable.GetData()
		{
			yield return data;
			yield return Node.data;
		}

		void ISaveable.Inject(int index, ISavedInjectable savedData)
		{
			if (index == 0)
			{
				savedData.Inject(data, savedData);
				data = savedData as EmergePlatformData;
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

		/// <summary>
		/// A platform belongs to the level and has no entity.
		/// </summary>
		IEntity INodeSaveable.GetEntity()
		{
			return null;
		}

		/// <summary>
		/// Puts the carried nodes back under the platform, then lets it take its saved state.
		/// </summary>
		ITaskLoadData INodeSaveable.GetLoadTask()
		{
			return new TaskLoadDataEmergePlatform(this);
		}

		ITaskLoadData INodeSaveable.GetLoadTaskPostAScan()
		{
			return null;
		}

		ITaskSaveData INodeSaveable.GetSaveTask()
		{
			return null;
		}

		ITaskInjectData INodeSaveable.GetInjectTask()
		{
			return null;
		}
		#endregion
	}
}
