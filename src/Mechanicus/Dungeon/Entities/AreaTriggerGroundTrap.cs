using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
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
	/// A trap in the ground of a room. Set on the map by its AreaTriggerGroundTrapDataMb, it goes off
	/// when a unit it listens to enters its area; with an awake level it is armed only once the
	/// necrons reach that level.
	/// </summary>
	[RequireComponent(typeof(Node))]
	public sealed class AreaTriggerGroundTrap : SerializedMonoBehaviour, IPreparable, IAreaTrigger, INodeAwakable, ISaveable
	{
		[OdinSerialize]
		[BoxGroup("Data", true, false, 0)]
		[HideLabel]
		[DisableInEditorMode]
		[DisableInPlayMode]
		public AreaTriggerGroundTrapData data = new AreaTriggerGroundTrapData();

		/// <summary>
		/// Shown while the trap is armed.
		/// </summary>
		[SerializeField] private GameObject activeVisual;

		/// <summary>
		/// Shown while the trap is not armed.
		/// </summary>
		[SerializeField] private GameObject inactiveVisual;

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

		#region Arming
		/// <summary>
		/// Arms the trap and shows it armed.
		/// </summary>
		public void Activate()
		{
			data.isActive = true;
			RefreshVisual();
		}

		/// <summary>
		/// Disarms the trap and shows it disarmed.
		/// </summary>
		public void Deactivate()
		{
			data.isActive = false;
			RefreshVisual();
		}

		public void RefreshVisual()
		{
			if (activeVisual != null)
			{
				activeVisual.SetActive(data.isActive);
			}
			if (inactiveVisual != null)
			{
				inactiveVisual.SetActive(!data.isActive);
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

		public bool IsShown()
		{
			return data.isShown;
		}

		public bool IsActive()
		{
			return data.isActive;
		}
		#endregion

		#region INodeAwakable Implementation
		public AWAKE_LEVEL GetAwakeLevel()
		{
			return data.awakeLevel;
		}

		public ITaskINodeAwakable GetTaskActivate()
		{
			return new TaskINodeAwakableGroundTrapActivate();
		}

		public ITaskINodeAwakable GetTaskDeactivate()
		{
			return new TaskINodeAwakableGroundTrapDeactivate();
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
				data = value as AreaTriggerGroundTrapData;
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
		/// The trap's own saved position, which the node follows.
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

		/// <summary>
		/// Traps waiting for an awake level also wait in the awakable list.
		/// </summary>
		public void RefreshSearch()
		{
			Search.IAreaTriggers.Add(this);
			if (data.awakeLevel > AWAKE_LEVEL.LEVEL_0)
			{
				Search.INodeAwakables.Add(this);
			}
		}

		void INode.Despawn()
		{
			Search.IAreaTriggers.Remove(this);
			Search.INodeAwakables.Remove(this);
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
				data = savedData as AreaTriggerGroundTrapData;
				if (data != null)
				{
					RefreshVisual();
				}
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
