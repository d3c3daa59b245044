using System;
using System.Collections.Generic;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Saves;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using ZenveVik.Engine3D;
using ZenveVik.Interfaces.Triggers;
using ZenveVik.PathFinding;
using DefaultITraversalProvider = Pathfinding.DefaultITraversalProvider;
using GraphNode = Pathfinding.GraphNode;
using ITraversalProvider = Pathfinding.ITraversalProvider;
using Path = Pathfinding.Path;
using Seeker = Pathfinding.Seeker;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// Base component of the units that take turns in battle. It ties the Node of the object to the
	/// unit's battle data and answers for the unit as a node, a skill user, a mover and a saved
	/// object. Prepare finds the Node; Initialize, run after the entity has set the data up, builds
	/// the battle state. Each kind of unit registers itself in the search lists it belongs to.
	/// </summary>
	[RequireComponent(typeof(Node))]
	public abstract class NodeControllable<TData, TEntity, TDataBase, TNode> : SerializedMonoBehaviour,
		INodeControllable, INodeSaveable, INodeNoospherable, INodeAwakable, IPreparable, IInitializable
		where TData : NodeControllableData<TDataBase, TNode, TEntity, TData>, new()
		where TEntity : EntityControllable<TDataBase, TNode>
		where TDataBase : EntityControllableDataBase
		where TNode : NodeControllable<TData, TEntity, TDataBase, TNode>
	{
		#region Fields
		[OdinSerialize]
		[BoxGroup("Data", true, false, 0)]
		[HideLabel]
		[DisableInEditorMode]
		[DisableInPlayMode]
		public TData data = new TData();

		private Node node;

		private NodePlayer nodePlayer;

		private NodeTraversalProvider traversalProvider;

		/// <summary>
		/// Set while IsReviveable asks the unit's own INodeDestroyable answer, so a unit that does not
		/// give one falls back to its data instead of asking itself again.
		/// </summary>
		[NonSerialized]
		private bool resolvingReviveable;
		#endregion

		#region Properties
		/// <summary>
		/// Found in Prepare; looked up on first use when read before.
		/// </summary>
		[HideInInspector]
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

		public bool HasBeenInMainNoosphere
		{
			get
			{
				return data.hasBeenInMainNoosphere;
			}
			set
			{
				data.hasBeenInMainNoosphere = value;
			}
		}
		#endregion

		#region Lifecycle
		void IPreparable.Prepare()
		{
			node = GetComponent<Node>();
			Prepare();
		}

		void IInitializable.Initialize()
		{
			Initialize();
		}

		protected abstract void Prepare();

		protected abstract void Initialize();

		/// <summary>
		/// Takes the unit out of every search list, so a destroyed unit is never found again.
		/// </summary>
		protected virtual void OnDestroy()
		{
			((INode)this).Despawn();
		}

		/// <summary>
		/// Registers the unit in the shared search lists; kinds of units add the lists of their own
		/// facets. Non-Mechanicus units with an awake level wait in the awakable list.
		/// </summary>
		public virtual void RefreshSearch()
		{
			Search.INodeControllables.Add(this);
			Search.INodeSkillables.Add(this);
			Search.INodeSaveables.Add(this);
			Search.INodeNoospherables.Add(this);
			if (!this.IsMechanicus() && data.awakeLevel > AWAKE_LEVEL.LEVEL_0)
			{
				Search.INodeAwakables.Add(this);
			}
		}

		void INode.Despawn()
		{
			Search.INodeControllables.Remove(this);
			Search.INodeSkillables.Remove(this);
			Search.INodeSaveables.Remove(this);
			Search.INodeNoospherables.Remove(this);
			Search.INodeAwakables.Remove(this);
			Despawn();
		}

		protected abstract void Despawn();

		protected abstract bool CanUseTacticalPoint();

		protected virtual Transform GetDefaultSearchPoint()
		{
			return null;
		}

		protected virtual ITaskLoadData GetLoadTask()
		{
			return null;
		}

		protected virtual ITaskLoadData GetLoadTaskPostAScan()
		{
			return null;
		}

		protected virtual ITaskSaveData GetSaveTask()
		{
			return null;
		}

		protected virtual ITaskInjectData GetInjectTask()
		{
			return null;
		}
		#endregion

		#region Unit
		/// <summary>
		/// The unit's INodeDestroyable answer when it gives one; otherwise a unit revives once when
		/// its data says it can.
		/// </summary>
		public bool IsReviveable()
		{
			INodeDestroyable destroyable = this as INodeDestroyable;
			if (destroyable == null || resolvingReviveable)
			{
				return data.isRevivable && data.revivedTimes == 0;
			}

			resolvingReviveable = true;
			try
			{
				return destroyable.IsReviveable();
			}
			finally
			{
				resolvingReviveable = false;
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
			// A value that is not this unit's data leaves data null, as for the other nodes.
			set
			{
				data = value as TData;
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
		/// A point of the model by its exact name; the unit's own transform when the model has none.
		/// </summary>
		public Transform GetPoint(string name)
		{
			NodeRenderer3D nodeRenderer = GetNodeRenderer();
			Transform point = nodeRenderer != null ? nodeRenderer.GetPoint(name) : null;
			if (point == null)
			{
				return transform;
			}
			return point;
		}

		public Vector3 GetCenterPosition()
		{
			return Node.GetCenterPosition();
		}
		#endregion

		#region INodePlayer Implementation
		public Player GetPlayer()
		{
			return data.player;
		}

		/// <summary>
		/// The player node of the unit's side, found once among the player nodes in play.
		/// </summary>
		public NodePlayer GetNodePlayer()
		{
			Player player = GetPlayer();
			if (nodePlayer != null && nodePlayer.GetPlayer() == player)
			{
				return nodePlayer;
			}

			nodePlayer = null;
			if (player == null)
			{
				return null;
			}

			foreach (NodePlayer candidate in FindObjectsOfType<NodePlayer>())
			{
				if (candidate.GetPlayer() == player)
				{
					nodePlayer = candidate;
					break;
				}
			}
			return nodePlayer;
		}
		#endregion

		#region INodePlayable Implementation
		public virtual string GetName()
		{
			if (data.entity != null)
			{
				return data.entity.GetName();
			}
			return name;
		}

		public IEntity GetEntity()
		{
			return data.entity;
		}

		public Sprite GetAvatarNormal()
		{
			return data.sprAvatar;
		}

		public Sprite GetAvatarDisable()
		{
			return data.sprAvatarDisabled;
		}

		public Material GetAvatarMaterial()
		{
			return data.matAvatar;
		}

		public virtual string GetSfxSelection()
		{
			return data.sfxSelection;
		}

		/// <summary>
		/// Cognition points paid to bring the unit onto the battlefield; only troops cost any.
		/// </summary>
		public virtual int GetDeploymentCognitionCost()
		{
			return 0;
		}
		#endregion

		#region IAttributable, ISkillable, IEquipable Implementation
		public AttributeModifierContainer GetAttributes()
		{
			return data.attributes;
		}

		public SkillContainer GetSkills()
		{
			return data.skills;
		}

		public IEnumerable<IEquipment> GetEquipedEquipments()
		{
			return data.equipments.Gets();
		}

		public IEnumerable<ISkill> GetEquipedSkills()
		{
			return data.skills.GetAllSkills();
		}
		#endregion

		#region INodeSkillable Implementation
		Transform INodeSkillable.GetDefaultSearchPoint()
		{
			return GetDefaultSearchPoint();
		}

		public IEnumerable<Transform> GetSearchPoints()
		{
			NodeRenderer3D nodeRenderer = GetNodeRenderer();
			if (nodeRenderer == null)
			{
				yield break;
			}
			foreach (Transform point in nodeRenderer.GetPoints(Engine3DConfigPoint.POINT_SEARCH_CONTAINS))
			{
				yield return point;
			}
		}
		#endregion

		#region INodeMovable Implementation
		public Seeker GetSeeker()
		{
			Seeker seeker = GetComponent<Seeker>();
			if (seeker == null)
			{
				seeker = GetComponentInChildren<Seeker>(true);
			}
			return seeker;
		}

		public ITraversalProvider GetTraversalProvider()
		{
			if (traversalProvider == null)
			{
				traversalProvider = new NodeTraversalProvider(this);
			}
			return traversalProvider;
		}
		#endregion

		#region INodeAwakable Implementation
		public AWAKE_LEVEL GetAwakeLevel()
		{
			return data.awakeLevel;
		}

		/// <summary>
		/// A unit has no activation of its own beyond the shared one.
		/// </summary>
		public virtual ITaskINodeAwakable GetTaskActivate()
		{
			return null;
		}

		public virtual ITaskINodeAwakable GetTaskDeactivate()
		{
			return null;
		}
		#endregion

		#region ISaveable Implementation
		/// <summary>
		/// The order gives the save index: 0 is the unit's data and 1 the node's.
		/// </summary>
		IEnumerable<ISavedInjectable> ISaveable.GetData()
		{
			yield return data;
			yield return Node.data;
		}

		/// <summary>
		/// The loaded object first takes over what the live one does not save, then replaces it.
		/// Any index other than 0 or 1 is ignored.
		/// </summary>
		void ISaveable.Inject(int index, ISavedInjectable savedData)
		{
			if (index == 0)
			{
				savedData.Inject(data, savedData);
				data = savedData as TData;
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

		#region INodeSaveable Implementation
		ITaskLoadData INodeSaveable.GetLoadTask()
		{
			return GetLoadTask();
		}

		ITaskLoadData INodeSaveable.GetLoadTaskPostAScan()
		{
			return GetLoadTaskPostAScan();
		}

		ITaskSaveData INodeSaveable.GetSaveTask()
		{
			return GetSaveTask();
		}

		ITaskInjectData INodeSaveable.GetInjectTask()
		{
			return GetInjectTask();
		}
		#endregion

		#region Nested Types
		/// <summary>
		/// Path rules of the unit: the grid's own rules, except that the cells the unit stands on
		/// never block its own paths.
		/// </summary>
		private sealed class NodeTraversalProvider : ITraversalProvider
		{
			private const float SAME_CELL_DISTANCE = 0.1f;

			private readonly NodeControllable<TData, TEntity, TDataBase, TNode> owner;

			public NodeTraversalProvider(NodeControllable<TData, TEntity, TDataBase, TNode> owner)
			{
				this.owner = owner;
			}

			public bool CanTraverse(Path path, GraphNode graphNode)
			{
				if (DefaultITraversalProvider.CanTraverse(path, graphNode))
				{
					return true;
				}
				return IsOwnCell(graphNode);
			}

			public uint GetTraversalCost(Path path, GraphNode graphNode)
			{
				return DefaultITraversalProvider.GetTraversalCost(path, graphNode);
			}

			private bool IsOwnCell(GraphNode graphNode)
			{
				if (owner == null || graphNode == null)
				{
					return false;
				}

				Vector3 cell = graphNode.position;
				foreach (GridNode gridNode in owner.GetGridNodes())
				{
					if (gridNode == null)
					{
						continue;
					}
					Vector3 position = gridNode.Position;
					if (Mathf.Abs(position.x - cell.x) < SAME_CELL_DISTANCE && Mathf.Abs(position.z - cell.z) < SAME_CELL_DISTANCE)
					{
						return true;
					}
				}
				return false;
			}
		}
		#endregion
	}
}
