using System.Collections;
using System.Collections.Generic;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Inputs;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Contexts;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Shows the current dialog of an event and waits for the player's choice: the panel opens
	/// (when show is set), the rewards listed so far are cleared (when cleanReward is set: after a
	/// won fight they stay, to show what the victory gave), then the dialog text, the lines of its
	/// characters and its choices appear. A choice runs its actions; the leave button of a glyph
	/// event closes the event without ending it. The event stays the current one of the squad
	/// until an action ends or leaves it, so a save made meanwhile opens it again.
	/// The dialog listens to the choices from the moment it is shown until one is made, whatever
	/// task runs meanwhile (the other actions of the choice that opened it list their rewards
	/// under it); a dialog shown after it takes its place.
	/// </summary>
	public class TaskExploEventDialog : TaskItem<INodeDungeonEvent>
	{
		/// <summary>
		/// The dialog waiting for the player's choice, if any.
		/// </summary>
		private static TaskExploEventDialog listening;

		private readonly bool show;

		private readonly bool cleanReward;

		private readonly bool isFirstTime;

		private bool triggered;

		public TaskExploEventDialog(INodeDungeonEvent nodeEvent, bool show, bool cleanReward, bool isFirstTime = false) : base(nodeEvent)
		{
			this.show = show;
			this.cleanReward = cleanReward;
			this.isFirstTime = isFirstTime;
		}

		public override IEnumerator Execute()
		{
			if (item == null || item.GetDungeonEvent() == null)
			{
				yield break;
			}

			DungeonManager.dungeonEvent = item;
			// Victory actions have run once a dialog of the event shows again; a save made from
			// now on must not give them a second time.
			DungeonManager.dungeonEventActionVictory = null;

			if (item.EventDialog == null)
			{
				item.EventDialog = item.GetDungeonEvent().GetDialog(DungeonEventDialog.ID.START);
			}

			DungeonEventDialog dialog = item.EventDialog;
			if (dialog == null)
			{
				yield break;
			}

			DungeonEventDialogInfo info = dialog.GetDialogInfo(item);

			if (show)
			{
				AppendStep(new StepUIDungeonEventShow(item, isFirstTime));
			}

			if (cleanReward)
			{
				AppendStep(new StepUIDungeonEventDialogCleanReward());
			}

			AppendStep(new StepUIDungeonEventDialogShow(info, !cleanReward));

			List<StoryManager.StoryMessage> messages = GetCharacterMessages(dialog);
			if (messages.Count > 0)
			{
				AppendStep(new StepUIStoryMainShow(messages));
			}

			AppendStep(new StepUIDungeonEventDialogActionsShow(info));

			AppendStep(new StepInputContext<InputContextExploEvent>());
			AppendStep(new StepGameContext(GameContext<GameContextExplorationEvent>.Instance));
			Listen();
		}

		/// <summary>
		/// Lines spoken by a character are shown by the story panel, with their portrait and voice.
		/// </summary>
		public static List<StoryManager.StoryMessage> GetCharacterMessages(DungeonEventDialog dialog)
		{
			List<StoryManager.StoryMessage> messages = new List<StoryManager.StoryMessage>();
			if (dialog == null || dialog.descriptions == null)
			{
				return messages;
			}

			foreach (DungeonEventDialogDescription description in dialog.descriptions)
			{
				if (description == null || description.character == null)
				{
					continue;
				}

				messages.Add(new StoryManager.StoryMessage
				{
					character = description.character,
					text = description.description,
					oneSentence = description.onlyOneSentence,
					oneSoundEventOnly = description.oneSoundEventOnly,
					dialogEvent = description.customFmodEvent
				});
			}

			return messages;
		}

		private void Listen()
		{
			if (listening != null)
			{
				listening.Unlisten();
			}

			triggered = false;
			listening = this;

			InputManager.Get<InputContextExploEvent, InputInterpreterUIExploEvent>().OnDialogEventActionTriggered += OnDialogEventActionTriggered;
			InputManager.Get<InputContextExploEvent, InputInterpreterUIExploEvent>().OnDialogEventActionIndexTriggered += OnDialogEventActionIndexTriggered;
			InputManager.Get<InputContextExploEvent, InputInterpreterUIExploEvent>().OnEventCloseTriggered += OnEventCloseTriggered;
		}

		/// <summary>
		/// Every handler Listen added is removed, so the dialog stops answering.
		/// </summary>
		private void Unlisten()
		{
			InputManager.Get<InputContextExploEvent, InputInterpreterUIExploEvent>().OnDialogEventActionTriggered -= OnDialogEventActionTriggered;
			InputManager.Get<InputContextExploEvent, InputInterpreterUIExploEvent>().OnDialogEventActionIndexTriggered -= OnDialogEventActionIndexTriggered;
			InputManager.Get<InputContextExploEvent, InputInterpreterUIExploEvent>().OnEventCloseTriggered -= OnEventCloseTriggered;

			if (listening == this)
			{
				listening = null;
			}
		}

		private void OnDialogEventActionTriggered(DungeonEventDialogActionInfo info)
		{
			if (info == null || !info.isActive || triggered)
			{
				return;
			}

			triggered = true;
			Unlisten();
			// No other input until the choice's actions are done.
			AppendStep(new StepInputContext<InputContextNone>());
			StartBlackboxRoutine(Trigger(info.eventDialogChoice));
		}

		/// <summary>
		/// The keys pick the choices in the order they are shown.
		/// </summary>
		private void OnDialogEventActionIndexTriggered(int index)
		{
			UIExploEvent ui = UIManager.GetUI<UIExploEvent>();
			if (ui == null || ui.GetActions() == null || index < 0 || index >= ui.GetActions().Count)
			{
				return;
			}

			OnDialogEventActionTriggered(ui.GetActions()[index].GetInfo());
		}

		private void OnEventCloseTriggered(INodeDungeonEvent nodeEvent)
		{
			if (nodeEvent != item || triggered)
			{
				return;
			}

			triggered = true;
			Unlisten();
			AppendStep(new StepInputContext<InputContextNone>());
			StartBlackboxRoutine(Close());
		}

		private IEnumerator Trigger(DungeonEventDialogChoice choice)
		{
			yield return Execute(new TaskINodeDungeonEventActionTrigger(item, choice.GetActions(), true));

			// A choice that neither moved the event on nor left it (rewards only) leaves the
			// dialog waiting for another choice.
			if (listening == null && DungeonManager.dungeonEvent == item && !item.IsEnded && item.EventDialog != null)
			{
				AppendStep(new StepUIDungeonEventDialogActionsShow(item.EventDialog.GetDialogInfo(item)));
				AppendStep(new StepInputContext<InputContextExploEvent>());
				Listen();
			}
			// The dialog the choice moved to was shown first; the actions after it (an awakening
			// popup) may have taken the input since, so it is given back to that dialog.
			else if (listening != null && listening.item == item && DungeonManager.dungeonEvent == item)
			{
				AppendStep(new StepInputContext<InputContextExploEvent>());
			}
		}

		private IEnumerator Close()
		{
			TaskEventActionCancel taskCancel = new TaskEventActionCancel(null);
			taskCancel.SetINodeDungeonEvent(item);
			yield return Execute(taskCancel);
		}

		protected override string AddToStringInfo()
		{
			return "show: " + show + " cleanReward: " + cleanReward + " first: " + isFirstTime;
		}
	}
}
