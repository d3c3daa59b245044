/*
 * Implements the dungeon event interface without any scene object: node, game object, objective
 * and data are null, the room is the zero vector and glyphs are empty. Only the event, its current
 * dialog and the started and ended flags are kept, and show and hide use the empty-event tasks.
 */
using System.Collections.Generic;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	public class DungeonEventSimple : INodeDungeonEvent
	{
		object INodeDungeonEvent.Data
		{
			get
			{
				return null;
			}
			// Assigned values are discarded, so Data stays null.
			set
			{
			}
		}

		GameObject INodeDungeonEvent.GetGameObject()
		{
			return null;
		}

		Node INodeDungeonEvent.GetNode()
		{
			return null;
		}

		/// <summary>
		/// Glyphs, room position and objective are ignored; the dialog resets to the event's start
		/// dialog, and a null dungeonEvent throws here.
		/// </summary>
		void INodeDungeonEvent.Setup(DungeonEvent dungeonEvent, IEnumerable<Glyph> glyphs, Vector2 roomPosition, Objective objective)
		{
			this.dungeonEvent = dungeonEvent;
			this.eventDialog = dungeonEvent.startDialog;
		}

		Objective INodeDungeonEvent.GetObjective()
		{
			return null;
		}

		DungeonEventDialog INodeDungeonEvent.EventDialog
		{
			get
			{
				return this.eventDialog;
			}
			set
			{
				this.eventDialog = value;
			}
		}

		bool INodeDungeonEvent.IsStarted
		{
			get
			{
				return this.isStarted;
			}
			set
			{
				this.isStarted = value;
			}
		}

		bool INodeDungeonEvent.IsEnded
		{
			get
			{
				return this.isEnded;
			}
			set
			{
				this.isEnded = value;
			}
		}

		Vector2 INodeDungeonEvent.GetRoom()
		{
			return Vector2.zero;
		}

		DungeonEvent INodeDungeonEvent.GetDungeonEvent()
		{
			return this.dungeonEvent;
		}

		IEnumerable<Glyph> INodeDungeonEvent.GetGlyphs()
		{
			yield break;
		}

		Task INodeDungeonEvent.GetTaskShow(float scale)
		{
			return new TaskINodeDungeonEventEmptyShow(this);
		}

		Task INodeDungeonEvent.GetTaskHide()
		{
			return new TaskINodeDungeonEventEmptyHide(this);
		}

		[ShowInInspector]
		private DungeonEvent dungeonEvent;

		[ShowInInspector]
		private DungeonEventDialog eventDialog;

		[ShowInInspector]
		private bool isStarted;

		[ShowInInspector]
		private bool isEnded;
	}
}
