using System.Collections;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Brings into play an area trigger that was out of it (carried up by a platform): it takes
	/// the place where its object now stands, its cells are read again there, and a trigger that
	/// wakes with the awakening is armed at once when the gauge already reached its level.
	/// </summary>
	public class TaskIAreaTriggerActive : TaskItem<IAreaTrigger>, ITaskInstant
	{
		public TaskIAreaTriggerActive(IAreaTrigger areaTrigger) : base(areaTrigger)
		{
		}

		public override IEnumerator Execute()
		{
			if (item == null || item.GetGameObject() == null)
			{
				yield break;
			}

			item.Position = item.GetGameObject().transform.position;

			yield return Execute(new TaskIAreaTriggerInit(item));

			INodeAwakable nodeAwakable = item as INodeAwakable;
			if (nodeAwakable == null || DungeonManager.dungeonAwakeGauge == null || !SearchDungeonConstraints.AwakeningGaugeActive())
			{
				yield break;
			}

			if (DungeonManager.dungeonAwakeGauge.GetCurrentAlarmLevel() >= nodeAwakable.GetAwakeLevel())
			{
				yield return Execute(new TaskINodeAwakableActivate(nodeAwakable));
			}
		}
	}
}
