/*
 * Holds the saved state of a node event. Objective and dialog are not serialized directly: before
 * saving their Guids are captured, and after loading they are looked up again, the objective in
 * the first mission that knows its Guid and the dialog in the restored dungeon event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Missions;
using Mechanicus.Saves;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	[Serializable]
	public class NodeDungeonEventData<T> where T : Component, INodeDungeonEvent
	{
		[OnSerializing]
		internal void OnSerializingMethod(StreamingContext context)
		{
			this.objectiveGuid = SaveUtils.GetGuid(this.objective);
			this.dungeonEventDialogGuid = SaveUtils.GetGuid(this.dungeonEventDialog);
		}

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			// Stops at the first mission that resolves the Guid; if none does, objective stays
			// null.
			foreach (Mission mission in SaveDataBaseObject.Gets<Mission>())
			{
				this.objective = mission.GetObjective(this.objectiveGuid);
				if (this.objective != null)
				{
					break;
				}
			}
			this.dungeonEventDialog = this.dungeonEvent.GetDialog(this.dungeonEventDialogGuid);
		}

		public void Setup(DungeonEvent dungeonEvent, IEnumerable<Glyph> glyphs, Vector2 position, Objective objective)
		{
			this.dungeonEvent = dungeonEvent;
			// A null glyph sequence becomes an empty list; otherwise it is copied, so later
			// changes to the caller's sequence do not reach this data.
			if (glyphs == null)
			{
				this.glyphs = new List<Glyph>();
			}
			else
			{
				this.glyphs = glyphs.ToList<Glyph>();
			}
			this.position = position;
			this.objective = objective;
			this.dungeonEventDialog = dungeonEvent.startDialog;
		}

		public virtual void Initialize(T nodeEvent)
		{
		}

		public DungeonEvent dungeonEvent;

		public List<Glyph> glyphs;

		[NonSerialized]
		public Objective objective;

		[SerializeField]
		[ShowInInspector]
		private Guid objectiveGuid;

		[NonSerialized]
		public DungeonEventDialog dungeonEventDialog;

		[SerializeField]
		[ShowInInspector]
		private Guid dungeonEventDialogGuid;

		public Vector2 position;

		public bool isStarted;

		public bool isEnded;
	}
}
