using System;
using System.Collections.Generic;
using ZenveVik.Engine3D;
using Mechanicus.Dungeon.Config;
using Mechanicus.Saves;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// The grid part of every object on the battle and exploration boards: place and size on the
	/// grid, pivot and renderer of the model, and the animation events the model raises. Unit
	/// components beside it route their INode calls here.
	/// </summary>
	public class Node : SerializedMonoBehaviour
	{
		/// <summary>
		/// Side of the covered square, in grid nodes.
		/// </summary>
		public int size = 1;

		/// <summary>
		/// Height of the model's centre above the node's position.
		/// </summary>
		public float centerHeight = 1f;

		/// <summary>
		/// Side of one grid node in world units; the centre of a large unit lies half a square
		/// in from its anchor for each extra node.
		/// </summary>
		public float gridNodeSize = 1f;

		/// <summary>
		/// The transform that turns to face targets; the node's own transform when left unset.
		/// </summary>
		public Transform pivot;

		[HideInInspector]
		public NodeRenderer3D nodeRenderer;

		[OdinSerialize]
		[BoxGroup("Data", true, false, 0)]
		[HideLabel]
		[DisableInEditorMode]
		[DisableInPlayMode]
		public NodeData data = new NodeData();

		/// <summary>
		/// Raised for every animation event of the model, after it has been recorded.
		/// </summary>
		public event Action<NodeConfig.EVENT> OnTriggerEvent;

		private readonly List<NodeConfig.EVENT> triggeredEvents = new List<NodeConfig.EVENT>();

		private UniqueId uniqueId;

		private NodeHud hud;

		/// <summary>
		/// The guid component of the scene object; null for objects spawned at run time without
		/// one.
		/// </summary>
		public UniqueId UniqueId
		{
			get
			{
				if (this.uniqueId == null)
				{
					this.uniqueId = base.GetComponent<UniqueId>();
				}
				return this.uniqueId;
			}
		}

		/// <summary>
		/// The HUD elements that follow this node, such as its life bar and buff icons.
		/// </summary>
		public NodeHud Hud
		{
			get
			{
				if (this.hud == null)
				{
					this.hud = new NodeHud(this);
				}
				return this.hud;
			}
		}

		/// <summary>
		/// Anchor position in the game state; the transform only shows it.
		/// </summary>
		public Vector3 Position
		{
			get
			{
				return this.data.GetPosition();
			}
			set
			{
				this.data.SetPosition(value);
			}
		}

		/// <summary>
		/// The scene position is taken as the starting game position.
		/// </summary>
		private void Awake()
		{
			if (this.data == null)
			{
				this.data = new NodeData();
			}
			this.data.Init(this);
			this.data.position = base.transform.position;
			if (this.pivot == null)
			{
				this.pivot = base.transform;
			}
			this.RefreshNodeRenderer();
		}

		private void OnEnable()
		{
			Search.Nodes.Add(this);
		}

		private void OnDestroy()
		{
			Search.Nodes.Remove(this);
			this.OnTriggerEvent = null;
		}

		/// <summary>
		/// Takes the renderer again, for example after the model was replaced.
		/// </summary>
		public void RefreshNodeRenderer()
		{
			this.nodeRenderer = base.GetComponent<NodeRenderer3D>();
			if (this.nodeRenderer == null)
			{
				this.nodeRenderer = base.GetComponentInChildren<NodeRenderer3D>(true);
			}
			this.data.Init(this);
		}

		/// <summary>
		/// From the anchor to the middle of the covered square, at the model's centre height.
		/// </summary>
		public Vector3 GetCenterOffset()
		{
			float half = (Mathf.Max(1, this.size) - 1) * this.gridNodeSize * 0.5f;
			return new Vector3(half, this.centerHeight, half);
		}

		public Vector3 GetCenterPosition()
		{
			return this.Position + this.GetCenterOffset();
		}

		/// <summary>
		/// Records an animation event and passes it on. Events stay recorded until they are
		/// consumed or cleaned, so a step that starts waiting late still sees them.
		/// </summary>
		public void TriggerEvent(NodeConfig.EVENT evt)
		{
			if (evt == NodeConfig.EVENT.None)
			{
				return;
			}
			this.triggeredEvents.Add(evt);
			this.OnTriggerEvent?.Invoke(evt);
		}

		/// <summary>
		/// Entry for the animator's events, which arrive by name; unknown names are ignored.
		/// </summary>
		public void TriggerEvent(string eventName)
		{
			this.TriggerEvent(NodeConfig.GetEvent(eventName));
		}

		/// <summary>
		/// Removes one recorded occurrence of the event; false when none was recorded.
		/// </summary>
		public bool ConsumeTriggeredEvent(NodeConfig.EVENT evt)
		{
			return this.triggeredEvents.Remove(evt);
		}

		/// <summary>
		/// Forgets every recorded event, so waits started afterwards only see new ones.
		/// </summary>
		public void CleanTriggerEvents()
		{
			this.triggeredEvents.Clear();
		}

		/// <summary>
		/// Finds the HUD elements placed under the node's hud anchor, or anywhere under the node
		/// when there is no anchor.
		/// </summary>
		public class NodeHud
		{
			private readonly Node node;

			public NodeHud(Node node)
			{
				this.node = node;
			}

			/// <summary>
			/// Child object holding the node's HUD; the node itself when unset.
			/// </summary>
			public Transform Anchor { get; set; }

			public T GetHud<T>()
			{
				Transform root = this.Anchor != null ? this.Anchor : this.node.transform;
				return root.GetComponentInChildren<T>(true);
			}
		}
	}
}
