/*
 * Gives a dialog action a check that passes unconditionally: CanExecute returns true and Execute
 * does nothing.
 */
using System.Collections;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// The check of a dialog action that can always be chosen.
	/// </summary>
	public class TaskEventActionCanExecuteTrue : Task, ITaskDialogActionCanExecute, ITaskInstant
	{
		private INodeDungeonEvent nodeDungeonEvent;

		public TaskEventActionCanExecuteTrue()
		{
		}

		/// <summary>
		/// The event is kept only to name it in AddToStringInfo; CanExecute does not read it.
		/// </summary>
		public void SetINodeDungeonEvent(INodeDungeonEvent nodeDungeonEvent)
		{
			this.nodeDungeonEvent = nodeDungeonEvent;
		}

		public bool CanExecute()
		{
			return true;
		}

		public override IEnumerator Execute()
		{
			yield break;
		}

		protected override string AddToStringInfo()
		{
			return "event: " + nodeDungeonEvent;
		}
	}
}
