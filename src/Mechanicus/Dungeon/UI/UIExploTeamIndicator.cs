/*
 * Refresh rebuilds the icons from the room of the Mechanicus player node, keeping that room and
 * the listed events. After InjectEvents, Update checks each frame whether the room changed or a
 * listed event ended, and rebuilds on either. Initialize and Hide clear the injected flag, which
 * stops that polling. The events and icons lists are filled and cleared together.
 */
using System.Collections.Generic;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.Dungeon.UI
{
	/// <summary>
	/// Indicator beside the squad on the exploration map: one icon per event of the squad's room
	/// that is not over yet, with the event's illustration. InjectEvents reads the room's events;
	/// the indicator reads them again whenever the squad changes room or an event ends.
	/// </summary>
	public class UIExploTeamIndicator : MonoBehaviour, IUIElement
	{
		[SerializeField]
		private Image prefabEventIcon;

		[SerializeField]
		private Transform container;

		private readonly List<INodeDungeonEvent> events = new List<INodeDungeonEvent>();
		private readonly List<Image> icons = new List<Image>();

		private bool injected;
		/// <summary>
		/// The room read by the last complete Refresh; Update compares against it.
		/// </summary>
		private Vector2 room;

		public void Initialize()
		{
			injected = false;
			Clear();
		}

		public void Hide()
		{
			injected = false;
			Clear();
			gameObject.SetActive(false);
		}

		public void InjectEvents()
		{
			injected = true;
			gameObject.SetActive(true);
			Refresh();
		}

		public void Refresh()
		{
			// Clearing first means a missing map, player or room leaves the indicator empty rather
			// than stale.
			Clear();

			NodePlayer mechanicus = DungeonManager.GetMechanicus();
			if (DungeonManager.map == null || mechanicus == null || mechanicus.data == null)
			{
				return;
			}

			room = mechanicus.data.room;
			RoomTile roomTile = DungeonManager.map.GetRoom(room);
			if (roomTile == null)
			{
				return;
			}

			foreach (INodeDungeonEvent nodeEvent in roomTile.GetNodeEvents())
			{
				// Events already ended are left out, so the rebuild triggered by an ending drops
				// that event's icon.
				if (nodeEvent == null || nodeEvent.IsEnded)
				{
					continue;
				}

				events.Add(nodeEvent);
				AddIcon(nodeEvent.GetDungeonEvent());
			}
		}

		private void Update()
		{
			if (!injected)
			{
				return;
			}

			NodePlayer mechanicus = DungeonManager.GetMechanicus();
			// Without a player node or its data, no room change is detected.
			bool roomChanged = mechanicus != null && mechanicus.data != null && mechanicus.data.room != room;
			bool eventEnded = false;
			foreach (INodeDungeonEvent nodeEvent in events)
			{
				if (nodeEvent == null || nodeEvent.IsEnded)
				{
					// One ended event is enough. Refresh then drops it, so the next frame finds
					// none and does not rebuild again.
					eventEnded = true;
					break;
				}
			}

			if (roomChanged || eventEnded)
			{
				Refresh();
			}
		}

		private void AddIcon(DungeonEvent dungeonEvent)
		{
			if (prefabEventIcon == null)
			{
				return;
			}

			// Icons go under the container if set, otherwise under this object. An event without
			// data gets an icon with no sprite.
			Image icon = Instantiate(prefabEventIcon, container != null ? container : transform);
			icon.sprite = dungeonEvent != null ? dungeonEvent.illustration : null;
			icon.gameObject.SetActive(true);
			icons.Add(icon);
		}

		/// <summary>
		/// Destroying an icon takes effect at the end of the frame. The list is cleared now, so a
		/// rebuild in the same frame starts from empty.
		/// </summary>
		private void Clear()
		{
			foreach (Image icon in icons)
			{
				if (icon != null)
				{
					Destroy(icon.gameObject);
				}
			}
			icons.Clear();
			events.Clear();
		}
	}
}
