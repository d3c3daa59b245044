using System.Collections.Generic;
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
	/// An area of a room that, when a unit it listens to enters it, runs its task and sets off
	/// every interactive node it lists at once. Set on the map by its AreaTriggerAllDataMb; it
	/// can also hide the necron activity display while it runs.
	/// </summary>
	[RequireComponent(typeof(Node))]
	public sealed class AreaTriggerAll : SerializedMonoBehaviour, IPreparable, IAreaTrigger, INode, ISaveable
	{
		[OdinSerialize]
		[BoxGroup("Data", true, false, 0)]
		[HideLabel]
		[DisableInEditorMode]
		[DisableInPlayMode]
		public AreaTriggerAllData data = new AreaTriggerAllData();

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

		#region Trigger
		/// <summary>
		/// Disarms the trigger, e.g. once it went off.
		/// </summary>
		public void Deactivate()
		{
			data.isActive = false;
		}

		/// <summary>
		/// The task run when the trigger goes off, bound to this trigger; null when it has none.
		/// </summary>
		public ITaskIAreaTriggerTask GetTask()
		{
			if (data.task != null)
			{
				data.task.SetIAreaTrigger(this);
			}
			return data.task;
		}

		/// <summary>
		/// The interactive nodes set off with the trigger; listed objects without one are skipped.
		/// </summary>
		public IEnumerable<INodeInteractive> GetNodeInteractivesToTrigger()
		{
			if (data.nodeInteractivesToTrigger == null)
			{
				yield break;
			}
			foreach (GameObject go in data.nodeInteractivesToTrigger)
			{
				if (go == null)
				{
					continue;
				}
				INodeInteractive nodeInteractive = go.GetComponent<INodeInteractive>();
				if (nodeInteractive != null)
				{
					yield return nodeInteractive;
				}
			}
		}
		#endregion

		#region IAreaTrigger Implementation
		public GameObject GetGameObject()
		{
			return gameObject;
		}

		public IEnumerable<Vector3> GetGridNodeCoordinates()
		{
			return data.gridNodeCoordinates;
		}

		/// <summary>
		/// A trigger without any listed player reacts to every player.
		/// </summary>
		public bool IsTriggerable(Player player)
		{
			if (data.playerTriggerables == null || data.playerTriggerables.Count == 0)
			{
				return true;
			}
			return data.playerTriggerables.Contains(player);
		}

		public bool IsShown()
		{
			return data.isShown;
		}

		public bool DoNotStopMove()
		{
			return data.doNotStopMove;
		}

		public bool IsActive()
		{
			return data.isActive;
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
				data = value as AreaTriggerAllData;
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

		/// <summary>
		/// The trigger's own saved position, which the node follows.
		/// </summary>
		public Vector3 Position
		{
			get
			{
				return data.position;
			}
			set
			{
				data.position = value;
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
			Search.IAreaTriggers.Add(this);
		}

		void INode.Despawn()
		{
			Search.IAreaTriggers.Remove(this);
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
				data = savedData as AreaTriggerAllData;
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
