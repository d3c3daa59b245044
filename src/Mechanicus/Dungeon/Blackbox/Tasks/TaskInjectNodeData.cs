/*
 * Restores a saveable entity from a saved node. Each saved value is injected into the entity by
 * its list index. Every per-interface inject task then runs in a fixed order, followed by the
 * entity's own inject task if it provides one.
 */
using System.Collections;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskInjectNodeData : TaskItem<ISaveable>
	{
		private SavedNode data;

		public TaskInjectNodeData(ISaveable saveable, SavedNode data) : base(saveable) { this.data = data; }

		public override IEnumerator Execute()
		{
			if (item == null) yield break;

			// Values are handed over by position, so the order of data.data must match what Inject
			// expects at each index.
			for (int i = 0; i < data.data.Count; i++)
				item.Inject(i, data.data[i]);

			// Each cast yields null when the entity lacks that interface, and the task's null
			// check then skips it. Order matters: position is set first, and death handling runs
			// before the awake and interactive states.
			yield return Execute(new TaskInjectDataINode(item as INode));
			yield return Execute(new TaskInjectDataINodeDestroyable(item as INodeDestroyable));
			yield return Execute(new TaskInjectDataINodeControllable(item as INodeControllable));
			yield return Execute(new TaskInjectDataINodeSkillable(item as INodeSkillable));
			yield return Execute(new TaskInjectDataINodeTacticalPointCollectable(item as INodeTacticalPointCollectable));
			yield return Execute(new TaskInjectDataINodeInteractive(item as INodeInteractive));
			yield return Execute(new TaskInjectDataINodeAwakable(item as INodeAwakable));
			yield return Execute(new TaskInjectDataIAreaTrigger(item as IAreaTrigger));

			if (item is INodeSaveable saveable)
			{
				ITaskInjectData task = saveable.GetInjectTask();
				// A saveable node may return no extra task, in which case nothing more runs.
				if (task != null) yield return Execute(task);
			}
		}
	}
}
