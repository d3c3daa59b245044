/*
 * Base for tasks that act on one awakable node, holding it cast to T; its own Execute does
 * nothing.
 */
using System.Collections;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskINodeAwakable<T> : Task, ITaskINodeAwakable
		where T : class, INodeAwakable
	{
		protected T nodeAwakable;

		public TaskINodeAwakable()
		{
		}

		public TaskINodeAwakable(INodeAwakable nodeInteractive)
		{
			this.nodeAwakable = nodeInteractive as T;
		}

		public override IEnumerator Execute()
		{
			yield break;
		}

		public virtual void SetINodeAwakable(INodeAwakable nodeInteractive)
		{
			// The 'as' cast leaves the field null when the node is not a T, rather than throwing.
			this.nodeAwakable = nodeInteractive as T;
		}
	}
}
