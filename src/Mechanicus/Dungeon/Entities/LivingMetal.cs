using System.Collections.Generic;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using ZenveVik.Engine3D;
using ZenveVik.PathFinding;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A block of the floor made of living metal, which the necron lord raises into a pillar. The
	/// pillar under the block is built on first use; the higher the block, the higher the obstacle
	/// it makes for sight lines.
	/// </summary>
	[RequireComponent(typeof(Node))]
	public sealed class LivingMetal : SerializedMonoBehaviour, INodeSaveable
	{
		/// <summary>
		/// Height of one obstacle level: a block raised by up to one unit blocks like the lowest
		/// obstacles.
		/// </summary>
		private const float OBSTACLE_LEVEL_HEIGHT = 1f;

		[OdinSerialize]
		[BoxGroup("Data", true, false, 0)]
		[HideLabel]
		[DisableInEditorMode]
		[DisableInPlayMode]
		public LivingMetalData data = new LivingMetalData();

		/// <summary>
		/// Size of the block in grid cells along x and z; y is unused.
		/// </summary>
		[SerializeField] private Vector3 dimensions = Vector3.one;

		/// <summary>
		/// Height the block goes back to when the living metal is reset, once its lord is dead.
		/// </summary>
		public float initialHeight;

		[HideInInspector]
		public GameObject pillarInstance;

		/// <summary>
		/// Local position of the block at its base, before any raise.
		/// </summary>
		[HideInInspector]
		public Vector3 baseLocalPosition;

		private Node node;

		public Vector3 Dimensions
		{
			get
			{
				return dimensions;
			}
		}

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
			baseLocalPosition = transform.localPosition;
		}

		private void OnDestroy()
		{
			((INode)this).Despawn();
		}

		/// <summary>
		/// The obstacle a block raised to this height makes: one level per unit of height, from the
		/// lowest to the highest obstacle.
		/// </summary>
		public EngineConfig.ENVIRONMENT GetObstacleType(float height)
		{
			int level = Mathf.Clamp(Mathf.CeilToInt(height / OBSTACLE_LEVEL_HEIGHT), 1, 4);
			switch (level)
			{
				case 1:
					return EngineConfig.ENVIRONMENT.Obstacle1;
				case 2:
					return EngineConfig.ENVIRONMENT.Obstacle2;
				case 3:
					return EngineConfig.ENVIRONMENT.Obstacle3;
				default:
					return EngineConfig.ENVIRONMENT.Obstacle4;
			}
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
				data = value as LivingMetalData;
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
			Search.LivingMetals.Add(this);
			Search.INodeSaveables.Add(this);
		}

		void INode.Despawn()
		{
			Search.LivingMetals.Remove(this);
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
				data = savedData as LivingMetalData;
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
		/// Living metal belongs to the level and has no entity.
		/// </summary>
		IEntity INodeSaveable.GetEntity()
		{
			return null;
		}

		ITaskLoadData INodeSaveable.GetLoadTask()
		{
			return null;
		}

		ITaskLoadData INodeSaveable.GetLoadTaskPostAScan()
		{
			return null;
		}

		ITaskSaveData INodeSaveable.GetSaveTask()
		{
			return null;
		}

		/// <summary>
		/// Raises the block back to its saved height once the saved data is in.
		/// </summary>
		ITaskInjectData INodeSaveable.GetInjectTask()
		{
			return new TaskInjectDataLivingMetal(this);
		}
		#endregion
	}
}
