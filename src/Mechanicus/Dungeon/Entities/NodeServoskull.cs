/*
 * Drives a servoskull node on the battle grid. Each frame, Update first fires the listeners
 * attached through IFmodAttachable. Then, while following is on, it eases the servoskull toward
 * the place its followed node offers and turns it to face that node. Setup of the data must set
 * the entity before Initialize runs, or the attribute, skill and equipment containers stay empty.
 * The servoskull registers in three search lists, and its own data and its node's data are saved
 * as two indexed entries, with no extra load or save tasks.
 */
using System;
using System.Collections.Generic;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Saves;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using ZenveVik.AssetLibrary;
using ZenveVik.Engine3D;
using ZenveVik.Interfaces.Triggers;
using ZenveVik.PathFinding;
using ZenveVik.Utils;
using ZenveVik.Utils.Fmod;
using Seeker = Pathfinding.Seeker;
using ITraversalProvider = Pathfinding.ITraversalProvider;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A servoskull flying with its techpriest. While following, it keeps its place around the
	/// followed node every frame; moves stop the following, which starts again once it arrives.
	/// It collects cognition points for its owner.
	/// </summary>
	[RequireComponent(typeof(Node))]
	public sealed class NodeServoskull : SerializedMonoBehaviour, IPreparable, IInitializable, INodeSkillable, INodeMovable, INodeHacker, INodeSaveable, IFmodAttachable
	{
		[OdinSerialize]
		[BoxGroup("Data", true, false, 0)]
		[HideLabel]
		[DisableInEditorMode]
		[DisableInPlayMode]
		public NodeServoskullData data = new NodeServoskullData();

		/// <summary>
		/// Loop played while the servoskull moves.
		/// </summary>
		[SerializeField, FMODUnity.EventRef]
		private string sfxMove;

		/// <summary>
		/// The flying model; the renderer's object when unset.
		/// </summary>
		[SerializeField]
		private GameObject model;

		/// <summary>
		/// Move loop created in Prepare and attached to this servoskull. It is stopped with a short
		/// fade when the object is destroyed.
		/// </summary>
		public FmodEventInstance sfxMoveEvent;

		private Node node;

		/// <summary>
		/// Set only by StartFollow, StopFollow and UpdateFollow. Update moves the servoskull only
		/// while it is true.
		/// </summary>
		private bool isFollowing;

		/// <summary>
		/// Cognition points collected since the last ResetCollect, compared against the per-turn
		/// maximum.
		/// </summary>
		private int nbCollect;

		private TargetResearcherNoosphere targetResearcher;

		private Action<float> OnUpdate;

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

		public GameObject Model
		{
			get
			{
				if (model != null)
				{
					return model;
				}
				// Without a set model, the renderer's object stands in, or the servoskull's own
				// object if there is no renderer.
				NodeRenderer3D nodeRenderer = GetNodeRenderer();
				return nodeRenderer != null ? nodeRenderer.gameObject : gameObject;
			}
		}

		private void Update()
		{
			OnUpdate?.Invoke(Time.deltaTime);
			if (isFollowing)
			{
				UpdateFollow(Time.deltaTime);
			}
		}

		private void OnDestroy()
		{
			((INode)this).Despawn();
			if (sfxMoveEvent != null)
			{
				sfxMoveEvent.Stop(0.3f);
			}
		}

		void IPreparable.Prepare()
		{
			node = GetComponent<Node>();
			// Created here so the loop exists before any move; passing this attaches it to the
			// servoskull.
			sfxMoveEvent = new FmodEventInstance(sfxMove, this);
		}

		void IInitializable.Initialize()
		{
			// Rebuilds the attribute, skill and equipment containers from scratch, so anything
			// added before is dropped. The collect count then starts again at zero.
			data.Initialize(this);
			ResetCollect();
		}

		#region Follow
		public bool IsFollow()
		{
			return isFollowing;
		}

		public void StartFollow()
		{
			// Following only starts when the followed node can be found, so a servoskull with
			// nothing to follow stays put.
			isFollowing = data.Follow != null;
		}

		public void StopFollow()
		{
			isFollowing = false;
		}

		/// <summary>
		/// The place kept around the followed node: its servoskull container and the offset of this
		/// servoskull's index, or two units above a node that has no place for servoskulls.
		/// </summary>
		public Vector3 GetFollowPosition()
		{
			Node follow = data.Follow;
			if (follow == null)
			{
				return transform.position;
			}

			INodeServoskullFollowable followable = follow.GetComponent<INodeServoskullFollowable>();
			if (followable == null)
			{
				return follow.transform.position + Vector3.up * 2f;
			}
			// Example: a container at (0, 0, 0) whose offset for this index is (0, 2, 0) gives the
			// point (0, 2, 0).
			return followable.GetContainer().position + followable.GetOffset(data.followIndex);
		}

		private static EntityConfig GetConfig()
		{
			// Null when no EntityLibrary asset is loaded, in which case the callers use the
			// EntityConfig defaults.
			EntityLibrary library = AssetLibrary.Get<EntityLibrary>();
			return library != null ? library.entityConfig : null;
		}

		private void UpdateFollow(float deltaTime)
		{
			Node follow = data.Follow;
			if (follow == null)
			{
				// A followed node that can no longer be found ends the following, so Update stops
				// calling this method.
				isFollowing = false;
				return;
			}

			EntityConfig config = GetConfig();
			float speed = data.attributes.GetValue<AttributeMovementSpeed>();
			// A zero or negative movement speed attribute falls back to the config follow speed,
			// or to the default constant when there is no config.
			if (speed <= 0f)
			{
				speed = config != null ? config.servoskullFollowSpeed : EntityConfig.DEFAULT_SERVOSKULL_FOLLOW_SPEED;
			}
			float lookAtSpeed = config != null ? config.servoskullLookAtSpeed : EntityConfig.DEFAULT_SERVOSKULL_LOOK_AT_SPEED;
			// MoveTowards never overshoots: at speed 4 and a delta time of 0.02, the servoskull
			// moves at most 0.08 units and stops exactly on the target.
			transform.position = Vector3.MoveTowards(transform.position, GetFollowPosition(), speed * deltaTime);

			INodeServoskullFollowable followable = follow.GetComponent<INodeServoskullFollowable>();
			Transform lookAt = followable != null ? followable.GetLookAtTarget(data.followIndex) : follow.transform;
			if (lookAt == null)
			{
				return;
			}
			Vector3 direction = lookAt.position - transform.position;
			// Flattening the direction turns the servoskull only around the vertical axis,
			// whatever the height difference.
			direction.y = 0f;
			// A near-zero direction is skipped because LookRotation of a zero vector has no
			// defined facing. The turn is capped at lookAtSpeed degrees per second.
			if (direction.sqrMagnitude > 0.0001f)
			{
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(direction), lookAtSpeed * deltaTime);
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
				data = value as NodeServoskullData;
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
			Search.NodeServoskull.Add(this);
			Search.INodeSkillables.Add(this);
			Search.INodeSaveables.Add(this);
		}

		void INode.Despawn()
		{
			Search.NodeServoskull.Remove(this);
			Search.INodeSkillables.Remove(this);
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

		#region INodePlayer Implementation
		public NodePlayer GetNodePlayer()
		{
			NodeTechpriest owner = data.Owner;
			if (owner != null)
			{
				return owner.GetNodePlayer();
			}
			// Without an owner, the scene is scanned for the NodePlayer whose player matches the
			// servoskull's own, and null is returned if none matches.
			foreach (NodePlayer nodePlayer in FindObjectsOfType<NodePlayer>())
			{
				if (nodePlayer.GetPlayer() == data.player)
				{
					return nodePlayer;
				}
			}
			return null;
		}

		/// <summary>
		/// The owner's side, or the servoskull's own before it has an owner.
		/// </summary>
		public Player GetPlayer()
		{
			NodeTechpriest owner = data.Owner;
			return owner != null ? owner.GetPlayer() : data.player;
		}
		#endregion

		#region IAttributable, ISkillable, INodeSkillable Implementation
		public AttributeModifierContainer GetAttributes()
		{
			return data.attributes;
		}

		public SkillContainer GetSkills()
		{
			return data.skills;
		}

		public Transform GetDefaultSearchPoint()
		{
			return null;
		}

		public IEnumerable<Transform> GetSearchPoints()
		{
			// Iterated lazily: the renderer is looked up when enumeration starts, and an absent
			// renderer gives an empty sequence.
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
			// The Seeker on this object wins. Otherwise the first one among the children is taken,
			// inactive ones included.
			Seeker seeker = GetComponent<Seeker>();
			if (seeker == null)
			{
				seeker = GetComponentInChildren<Seeker>(true);
			}
			return seeker;
		}

		/// <summary>
		/// Null: a flying servoskull follows the grid's own rules.
		/// </summary>
		public ITraversalProvider GetTraversalProvider()
		{
			return null;
		}
		#endregion

		#region INodeHacker Implementation
		/// <summary>
		/// The servoskull collects within the noosphere radius its owner gave it.
		/// </summary>
		public ITargetResearcher GetTargetResearcher()
		{
			if (targetResearcher == null)
			{
				// Built once. The lambda ignores its argument and reads GetRadiusMax each time it
				// runs, so a radius changed later by the owner is still used.
				targetResearcher = new TargetResearcherNoosphere(range => new ValueRangeFloat() { Min = 0, Max = GetRadiusMax() });
			}
			return targetResearcher;
		}

		public float GetRadiusMax()
		{
			return data.attributes.GetValue<AttributeNoosphereRadius>();
		}

		/// <summary>
		/// The techpriest that owns the servoskull collects what it extracts.
		/// </summary>
		public INodeControllable GetINodeControllable()
		{
			return data.Owner;
		}

		public bool CanCollect()
		{
			return GetNbCollect() < GetMaxCollectPerTurn();
		}

		public void Collect(int nb)
		{
			// Zero and negative amounts are ignored. The count is not capped here, so one large
			// collect can pass the maximum, and CanCollect then stays false until ResetCollect.
			if (nb <= 0)
			{
				return;
			}
			nbCollect += nb;
		}

		public int GetNbCollect()
		{
			return nbCollect;
		}

		public void ResetCollect()
		{
			nbCollect = 0;
		}

		public int GetMaxCollectPerTurn()
		{
			return BattleGameplayConfig.SERVOSKULL_DEFAULT_EXTRACT_COGNITION;
		}
		#endregion

		#region ISaveable, INodeSaveable Implementation
		/// <summary>
		/// Index 0 is the servoskull's data and 1 the node's.
		/// </summary>
		IEnumerable<ISavedInjectable> ISaveable.GetData()
		{
			yield return data;
			yield return Node.data;
		}

		void ISaveable.Inject(int index, ISavedInjectable savedData)
		{
			// Index 0 matches the servoskull data yielded first by GetData, and 1 the node data.
			// Inject runs on the loaded object with the live one as its source before the field is
			// replaced.
			if (index == 0)
			{
				savedData.Inject(data, savedData);
				data = savedData as NodeServoskullData;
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

		public IEntity GetEntity()
		{
			return data.entity;
		}

		/// <summary>
		/// The servoskull needs no extra load, save or inject task, so all four of these return
		/// null.
		/// </summary>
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

		ITaskInjectData INodeSaveable.GetInjectTask()
		{
			return null;
		}
		#endregion

		#region IFmodAttachable Implementation
		event Action<float> IFmodAttachable.OnUpdate
		{
			// Forwarded to the private OnUpdate delegate, which Update invokes every frame with
			// Time.deltaTime.
			add { OnUpdate += value; }
			remove { OnUpdate -= value; }
		}

		Vector3 IFmodAttachable.GetPosition()
		{
			// Reads the transform, not the node's grid position, so the sound follows the
			// servoskull while it flies.
			return transform.position;
		}
		#endregion
	}
}
