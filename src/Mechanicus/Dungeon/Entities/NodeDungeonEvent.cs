/*
 * Base component for dungeon events placed on a node: the event's state members forward to a DATA
 * object, and subclasses supply only preparation, initialization and the show and hide tasks.
 * Prepare must run before GetNode returns anything, and the interface Setup must fill DATA before
 * its getters carry values. DATA is created at field initialization, so it exists even before
 * deserialization replaces it.
 */
using System;
using System.Collections.Generic;
using ZenveVik.Interfaces.Triggers;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Level;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	public abstract class NodeDungeonEvent<DATA, NODE_EVENT> : MonoBehaviour, IPreparable, IInitializable, INodeDungeonEvent
		where DATA : NodeDungeonEventData<NODE_EVENT>, new()
		where NODE_EVENT : Component, INodeDungeonEvent
	{
		protected abstract void Prepare();

		protected abstract void Initialize();

		protected abstract Task GetTaskShow(float scale);

		protected abstract Task GetTaskHide();

		[HideInInspector]
		public Node Node { get; private set; }

		/// <summary>
		/// Caches the sibling Node before calling the subclass, so the override can already use it.
		/// </summary>
		void IPreparable.Prepare()
		{
			this.Node = base.GetComponent<Node>();
			this.Prepare();
		}

		void IInitializable.Initialize()
		{
			this.Initialize();
		}

		object INodeDungeonEvent.Data
		{
			get
			{
				return this.data;
			}
			// The as-cast stores null when given any other type, after which the forwarding
			// members throw.
			set
			{
				this.data = (value as DATA);
			}
		}

		GameObject INodeDungeonEvent.GetGameObject()
		{
			return base.gameObject;
		}

		Node INodeDungeonEvent.GetNode()
		{
			return this.Node;
		}

		/// <summary>
		/// Only the shared data fields are filled; door rooms, for example, are set by a separate
		/// call.
		/// </summary>
		void INodeDungeonEvent.Setup(DungeonEvent dungeonEvent, IEnumerable<Glyph> glyphs, Vector2 roomPosition, Objective objective)
		{
			this.data.Setup(dungeonEvent, glyphs, roomPosition, objective);
		}

		Objective INodeDungeonEvent.GetObjective()
		{
			return this.data.objective;
		}

		DungeonEventDialog INodeDungeonEvent.EventDialog
		{
			get
			{
				return this.data.dungeonEventDialog;
			}
			set
			{
				this.data.dungeonEventDialog = value;
			}
		}

		bool INodeDungeonEvent.IsStarted
		{
			get
			{
				return this.data.isStarted;
			}
			set
			{
				this.data.isStarted = value;
			}
		}

		bool INodeDungeonEvent.IsEnded
		{
			get
			{
				return this.data.isEnded;
			}
			set
			{
				this.data.isEnded = value;
			}
		}

		Vector2 INodeDungeonEvent.GetRoom()
		{
			return this.data.position;
		}

		DungeonEvent INodeDungeonEvent.GetDungeonEvent()
		{
			return this.data.dungeonEvent;
		}

		IEnumerable<Glyph> INodeDungeonEvent.GetGlyphs()
		{
			return this.data.glyphs;
		}

		Task INodeDungeonEvent.GetTaskShow(float scale)
		{
			return this.GetTaskShow(scale);
		}

		Task INodeDungeonEvent.GetTaskHide()
		{
			return this.GetTaskHide();
		}

		[OdinSerialize]
		[BoxGroup("Data", true, false, 0)]
		[HideLabel]
		public DATA data = Activator.CreateInstance<DATA>();
	}
}
