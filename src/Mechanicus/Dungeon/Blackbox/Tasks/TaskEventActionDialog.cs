/*
 * Turns the descriptions of a dialog action into story messages, one per description with text,
 * and shows them together in one story panel step. Execute then holds until the timeline is empty,
 * so the choice's following actions only run once the lines have been read.
 */
using System.Collections;
using System.Collections.Generic;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Plays the lines of the action in the story panel, each with its speaker, and waits until
	/// they are read before the choice's other actions go on.
	/// </summary>
	public class TaskEventActionDialog : Task, ITaskDialogActionTrigger, ITaskInstant
	{
		private readonly DungeonEventDialogActionDialog action;

		private INodeDungeonEvent nodeDungeonEvent;

		private bool isVictoryAction;

		public TaskEventActionDialog(DungeonEventDialogActionDialog action)
		{
			this.action = action;
		}

		public void SetINodeDungeonEvent(INodeDungeonEvent nodeDungeonEvent)
		{
			this.nodeDungeonEvent = nodeDungeonEvent;
		}

		public void SetIsVictoryAction(bool isVictoryAction)
		{
			this.isVictoryAction = isVictoryAction;
		}

		public override IEnumerator Execute()
		{
			if (action == null || action.descriptions == null)
			{
				yield break;
			}

			List<StoryManager.StoryMessage> messages = new List<StoryManager.StoryMessage>();
			// Each message carries its speaker, its text and its sound options straight from the
			// description.
			foreach (DungeonEventDialogDescription description in action.descriptions)
			{
				// Null entries and entries with empty text are dropped; a list made only of these
				// shows nothing.
				if (description == null || string.IsNullOrEmpty(description.description))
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

			// With no message left, no story panel step is queued and the task ends at once.
			if (messages.Count == 0)
			{
				yield break;
			}

			AppendStep(new StepUIStoryMainShow(messages));
			// The wait holds this task, and so the next actions of the choice, until the story
			// panel step has played out.
			yield return WaitUntilTimelineEmpty.Default;
		}

		protected override string AddToStringInfo()
		{
			return "event: " + nodeDungeonEvent + " victory: " + isVictoryAction;
		}
	}
}
