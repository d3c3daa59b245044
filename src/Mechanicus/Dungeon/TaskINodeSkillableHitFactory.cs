/*
 * Chooses which hit task to build for a node. It holds the hit parameters given to its constructor
 * plus an optional dialog flag. When asked for a task, it builds the scarab-specific hit task if
 * the hit's target is a NodeScarabs, and the default hit task for every other target. Both GetTask
 * members return the same kind of object, and the flag set through SetDisableDialog is passed to
 * whichever task is built, so it must be set before GetTask is called.
 */
using System;
using System.Collections;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon
{
	namespace Blackbox
	{
		namespace Tasks
		{
			public class TaskINodeSkillableHitFactory : TaskItem<INode>, ITaskFactory<TaskINodeSkillableHit>, ITaskFactory, ITask
			{
				private INodePlayer killer;

				private IHitInfo hitInfo;

				private readonly ISkill skill;

				private NodeConfig.EVENT eventNameHitStart;

				private Func<INodeDestroyable, TimelineConfig.LAYER, IEnumerator> hitCallback;

				private NodeConfig.EVENT eventNameHitEnd;

				private bool disableDialog;

				public TaskINodeSkillableHitFactory(INode node, INodePlayer killer, IHitInfo hitInfo, ISkill skill, NodeConfig.EVENT eventNameHitStart, Func<INodeDestroyable, TimelineConfig.LAYER, IEnumerator> hitCallback, NodeConfig.EVENT eventNameHitEnd)
					: base(node)
				{
					this.killer = killer;
					this.hitInfo = hitInfo;
					this.skill = skill;
					this.eventNameHitStart = eventNameHitStart;
					this.hitCallback = hitCallback;
					this.eventNameHitEnd = eventNameHitEnd;
				}

				/// <summary>
				/// Returns this so the call can be chained after the constructor. The value only
				/// reaches tasks built by later GetTask calls.
				/// </summary>
				public TaskINodeSkillableHitFactory SetDisableDialog(bool value)
				{
					disableDialog = value;
					return this;
				}

				public override IEnumerator Execute()
				{
					yield break;
				}

				TaskINodeSkillableHit ITaskFactory<TaskINodeSkillableHit>.GetTask()
				{
					// The as-cast gives null for any target that is not a NodeScarabs, so all
					// other targets, a null target included, fall through to the default task.
					if (hitInfo.GetInfo().GetTarget() as NodeScarabs != null)
					{
						return new TaskINodeSkillableHitNodeScarabs(item, killer, hitInfo, skill, eventNameHitStart, hitCallback, eventNameHitEnd).SetDisableDialog(disableDialog);
					}
					return new TaskINodeSkillableHitDefault(item, killer, hitInfo, skill, eventNameHitStart, hitCallback, eventNameHitEnd).SetDisableDialog(disableDialog);
				}

				Task ITaskFactory.GetTask()
				{
					return ((ITaskFactory<TaskINodeSkillableHit>)this).GetTask();
				}

				IEnumerator ITaskFactory.Execute(ITask task)
				{
					yield return Execute(task);
				}
			}
		}
	}
}
