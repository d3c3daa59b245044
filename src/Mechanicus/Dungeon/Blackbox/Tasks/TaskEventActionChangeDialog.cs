using System.Collections;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Moves the event on to another of its dialogs and shows it, with the rewards the choice's
	/// other actions then list under it. After a won fight the dialog is only set: the return from
	/// the battle shows it once every victory action has run.
	/// </summary>
	public class TaskEventActionChangeDialog : Task, ITaskDialogActionTrigger, ITaskInstant
	{
		private readonly DungeonEventDialogActionChangeDialog action;

		private INodeDungeonEvent nodeDungeonEvent;

		private bool isVictoryAction;

		public TaskEventActionChangeDialog(DungeonEventDialogActionChangeDialog action)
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
			if (action == null || nodeDungeonEvent == null || nodeDungeonEvent.GetDungeonEvent() == null)
			{
				yield break;
			}

			DungeonEventDialog dialog = nodeDungeonEvent.GetDungeonEvent().GetDialog(action.id);
			if (dialog == null)
			{
				yield break;
			}

			nodeDungeonEvent.EventDialog = dialog;

			if (isVictoryAction)
			{
				yield break;
			}

			// The panel is already open when the dialog changes from a choice; opening it again does
			// nothing, and it opens when the change comes from an event without dialog.
			yield return Execute(new TaskExploEventDialog(nodeDungeonEvent, true, true));
		}

		protected override string AddToStringInfo()
		{
			return "dialog: " + (action != null ? action.id.ToString() : "none") + " victory: " + isVictoryAction;
		}
	}
}
