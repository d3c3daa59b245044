/*
 * Places a scannable necron device on the level grid and exposes it to the battle systems as a
 * node, a destroyable target and a noosphere object. Most members forward to the Node component on
 * the same object or to the NodeNecronPropsData in data, which holds the life, the flags and the
 * portrait assets. RefreshSearch adds the device to three Search lists, and Despawn, also run from
 * OnDestroy, takes it out of them. Saving hands out data and then the node's data, and Inject
 * restores them by that index.
 */
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Actions;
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
	/// A necron device standing in the level. A techpriest ending its move on one of the hack
	/// positions scans it, once; it can be destroyed but never comes back.
	/// </summary>
	[RequireComponent(typeof(Node))]
	public sealed class NodeNecronProps : SerializedMonoBehaviour, IPreparable, IInitializable, INodeDestroyable, INodeNoospherable, ISaveable
	{
		[OdinSerialize]
		[BoxGroup("Data", true, false, 0)]
		[HideLabel]
		public NodeNecronPropsData data = new NodeNecronPropsData();

		/// <summary>
		/// The places a techpriest stands on to scan the device.
		/// </summary>
		public List<Transform> hackPositions = new List<Transform>();

		private Node node;

		private NodePlayer nodePlayer;

		/// <summary>
		/// The Node component is looked up on first use and cached, so members called before
		/// Prepare still find it.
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

		/// <summary>
		/// Takes the device out of the Search lists when the object is destroyed, so no list keeps
		/// a destroyed device.
		/// </summary>
		private void OnDestroy()
		{
			((INode)this).Despawn();
		}

		void IPreparable.Prepare()
		{
			node = GetComponent<Node>();
		}

		/// <summary>
		/// Resets the device's life through its data, creating an EntityLife first if the field is
		/// null.
		/// </summary>
		void IInitializable.Initialize()
		{
			data.Initialize();
		}

		#region Scan
		public bool IsScanned()
		{
			return data.isScanned;
		}

		public void Scan()
		{
			data.isScanned = true;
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
				data = value as NodeNecronPropsData;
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
		/// Registers the device as necron props, as a destroyable and as a noospherable. Despawn
		/// removes it from the same three lists.
		/// </summary>
		public void RefreshSearch()
		{
			Search.NodeNecronProps.Add(this);
			Search.INodeDestroyables.Add(this);
			Search.INodeNoospherables.Add(this);
		}

		void INode.Despawn()
		{
			Search.NodeNecronProps.Remove(this);
			Search.INodeDestroyables.Remove(this);
			Search.INodeNoospherables.Remove(this);
		}

		/// <summary>
		/// Asks the renderer for the named point. Without a renderer, or without such a point, the
		/// object's own transform is returned.
		/// </summary>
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
		public Player GetPlayer()
		{
			return data.player;
		}

		/// <summary>
		/// Returns the cached NodePlayer while it still belongs to data.player. Otherwise it
		/// searches every NodePlayer in the scene and keeps the first whose player matches, or null
		/// when none does.
		/// </summary>
		public NodePlayer GetNodePlayer()
		{
			if (nodePlayer != null && nodePlayer.GetPlayer() == data.player)
			{
				return nodePlayer;
			}
			nodePlayer = null;
			foreach (NodePlayer candidate in FindObjectsOfType<NodePlayer>())
			{
				if (candidate.GetPlayer() == data.player)
				{
					nodePlayer = candidate;
					break;
				}
			}
			return nodePlayer;
		}
		#endregion

		#region Portrait
		public string GetName()
		{
			return data.GetName();
		}

		/// <summary>
		/// A device has no entity: it belongs to the level.
		/// </summary>
		public IEntity GetEntity()
		{
			return null;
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

		public string GetSfxSelection()
		{
			return data.sfxSelection;
		}

		public int GetDeploymentCognitionCost()
		{
			return 0;
		}
		#endregion

		#region INodeDestroyable Implementation
		public EntityLife GetLife()
		{
			return data.life;
		}

		int INodeDestroyable.GetRandomHpDamageWhenInit()
		{
			return 0;
		}

		int INodeDestroyable.GetArmorWhenInit()
		{
			return data.GetArmor();
		}

		EntityControllableDataBase.ARMOR_TYPE INodeDestroyable.GetArmorTypeWhenInit()
		{
			return data.armorType;
		}

		/// <summary>
		/// A device can be destroyed only while data.isActive is set.
		/// </summary>
		bool INodeDestroyable.IsDestroyable()
		{
			return data.isActive;
		}

		bool INodeDestroyable.IsReviveable()
		{
			return false;
		}

		bool INodeDestroyable.IsMetalic()
		{
			return true;
		}

		bool INodeDestroyable.HasBlood()
		{
			return false;
		}

		/// <summary>
		/// Reviving only adds to revivedTimes, and IsReviveable returns false for the device.
		/// </summary>
		void INodeDestroyable.Revive()
		{
			data.revivedTimes++;
		}

		void INodeDestroyable.Die()
		{
		}

		bool INodeDestroyable.CanDespawn()
		{
			return true;
		}

		int INodeDestroyable.GetRevivedTimes()
		{
			return data.revivedTimes;
		}

		int INodeDestroyable.ReviveCountdown
		{
			get { return data.reviveCountdown; }
			set { data.reviveCountdown = value; }
		}

		/// <summary>
		/// Yields the renderer's hit-contains points, or nothing when the model has no renderer.
		/// </summary>
		IEnumerable<Transform> INodeDestroyable.GetHitPoints()
		{
			NodeRenderer3D nodeRenderer = GetNodeRenderer();
			if (nodeRenderer == null)
			{
				yield break;
			}
			foreach (Transform point in nodeRenderer.GetPoints(Engine3DConfigPoint.POINT_HIT_CONTAINS))
			{
				yield return point;
			}
		}

		/// <summary>
		/// The pivot stands in when the model has no hit point.
		/// </summary>
		Transform INodeDestroyable.GetDefaultHitPoint()
		{
			Transform point = ((INodeDestroyable)this).GetHitPoints().FirstOrDefault();
			return point != null ? point : GetPivot();
		}

		ITaskINodeDestroyable INodeDestroyable.GetTaskDisintegrated()
		{
			return null;
		}

		ActionINodeDestroyableKilled INodeDestroyable.GetActionKill()
		{
			return new ActionINodeDestroyableKilledDefault(this);
		}

		ActionINodeDestroyableDisintegrate INodeDestroyable.GetActionDisintegrate()
		{
			return new ActionINodeDestroyableDisintegrateDefault(this);
		}
		#endregion

		#region ISaveable Implementation
		/// <summary>
		/// Order matters: Inject reads index 0 as the device data and index 1 as the node data.
		/// </summary>
		IEnumerable<ISavedInjectable> ISaveable.GetData()
		{
			yield return data;
			yield return Node.data;
		}

		/// <summary>
		/// savedData.Inject gets the current data as the old object and the saved data as the new
		/// one. For the device data, a null saved player is therefore taken from the current data
		/// before the saved object replaces it.
		/// </summary>
		void ISaveable.Inject(int index, ISavedInjectable savedData)
		{
			if (index == 0)
			{
				savedData.Inject(data, savedData);
				data = savedData as NodeNecronPropsData;
			}
			if (index == 1)
			{
				savedData.Inject(Node.data, savedData);
				Node.data = savedData as NodeData;
			}
		}

		/// <summary>
		/// Saveable only while a Node component is found.
		/// </summary>
		bool ISaveable.IsSaveable()
		{
			return Node != null;
		}
		#endregion
	}
}
