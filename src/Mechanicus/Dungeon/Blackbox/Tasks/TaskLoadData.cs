/*
 * Load-time setup tasks that skip a null item and otherwise run a subclass Setup. For an emerge
 * platform that has not emerged, any of its nodes not already under its container are moved into
 * it. The platform's battle-initialized task and then its init task run in every case.
 */
using System.Collections;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public abstract class TaskLoadData<T> : TaskItem<T>, ITaskLoadData
	{
		protected TaskLoadData(T obj) : base(obj) { }

		public override IEnumerator Execute()
		{
			if (item == null) yield break;
			yield return Setup();
		}

		protected abstract IEnumerator Setup();
	}

	public class TaskLoadDataEmergePlatform : TaskLoadData<EmergePlatform>
	{
		public TaskLoadDataEmergePlatform(EmergePlatform obj) : base(obj) { }

		protected override IEnumerator Setup()
		{
			if (!item.data.isEmerged)
			{
				foreach (Node node in item.GetNodes())
				{
					bool found = false;
					Transform p = node.transform.parent;
					// Walks up the whole parent chain, so a node nested at any depth under the
					// container counts as already inside. Only a node with no container ancestor
					// is reparented.
					while (p != null)
					{
						if (p == item.GetContainer())
						{
							found = true;
							break;
						}

						p = p.parent;
					}

					if (!found)
					{
						AppendStep(new StepTransformReparent(node.transform, item.GetContainer(), false));
					}
				}
			}

			yield return Execute(new TaskEmergePlatformOnBattleInitialized(item));
			yield return Execute(new TaskEmergePlatformInit(item));
		}
	}
}
