using System.Collections.Generic;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Input;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.UI
{
	/// <summary>
	/// Buttons of the events the squad can start in its room, one per event, with the event's
	/// name and illustration. Clicking one asks to start its event. The panel shows while it holds
	/// a button.
	/// </summary>
	public class UIExploEventsPreview : MonoBehaviour, IUIElement
	{
		[SerializeField]
		private Button prefabEventButton;

		[SerializeField]
		private Transform container;

		private readonly Dictionary<INodeDungeonEvent, Button> buttons = new Dictionary<INodeDungeonEvent, Button>();
		private readonly List<INodeDungeonEvent> order = new List<INodeDungeonEvent>();

		public void Initialize()
		{
			Clear();
		}

		/// <summary>
		/// Removes every button and hides the panel.
		/// </summary>
		public void Hide()
		{
			Clear();
			gameObject.SetActive(false);
		}

		public void Show(INodeDungeonEvent nodeEvent)
		{
			if (nodeEvent == null)
			{
				return;
			}

			gameObject.SetActive(true);

			Button button;
			if (!buttons.TryGetValue(nodeEvent, out button) || button == null)
			{
				if (prefabEventButton == null)
				{
					return;
				}

				button = Instantiate(prefabEventButton, container != null ? container : transform);
				INodeDungeonEvent clicked = nodeEvent;
				button.onClick.AddListener(() => InputEvents.OnEventTriggered.Dispatch(clicked));
				buttons[nodeEvent] = button;
				order.Add(nodeEvent);
			}

			button.gameObject.SetActive(true);
			button.interactable = true;
			Populate(button, nodeEvent.GetDungeonEvent());
		}

		/// <summary>
		/// Removes the button of the event; the panel hides with its last button.
		/// </summary>
		public void Hide(INodeDungeonEvent nodeEvent)
		{
			Button button;
			if (nodeEvent == null || !buttons.TryGetValue(nodeEvent, out button))
			{
				return;
			}

			buttons.Remove(nodeEvent);
			order.Remove(nodeEvent);
			if (button != null)
			{
				Destroy(button.gameObject);
			}

			if (buttons.Count == 0)
			{
				gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Lets the event's button be clicked or not; an event not shown is ignored.
		/// </summary>
		public void Interactable(INodeDungeonEvent nodeEvent, bool interactable)
		{
			Button button;
			if (nodeEvent != null && buttons.TryGetValue(nodeEvent, out button) && button != null)
			{
				button.interactable = interactable;
			}
		}

		private static void Populate(Button button, DungeonEvent dungeonEvent)
		{
			if (dungeonEvent == null)
			{
				return;
			}

			TextMeshProUGUI label = button.GetComponentInChildren<TextMeshProUGUI>(true);
			if (label != null)
			{
				label.text = I2LocalizationManager.TranslateAndFormat(dungeonEvent.infoboxName);
			}

			// The button's own image is its background; the illustration goes on the image under it.
			foreach (Image image in button.GetComponentsInChildren<Image>(true))
			{
				if (image.gameObject != button.gameObject)
				{
					image.sprite = dungeonEvent.illustration;
					break;
				}
			}
		}

		private void Clear()
		{
			foreach (Button button in buttons.Values)
			{
				if (button != null)
				{
					Destroy(button.gameObject);
				}
			}
			buttons.Clear();
			order.Clear();
		}
	}
}
