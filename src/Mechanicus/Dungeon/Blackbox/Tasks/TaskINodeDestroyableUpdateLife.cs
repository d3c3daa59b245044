using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Lets everything that reads the life of a node follow its last change: the buffs whose
    /// value depends on the life run their refresh task, then the health bar shows the new values.
    /// </summary>
    public class TaskINodeDestroyableUpdateLife : TaskItem<INodeDestroyable>, ITaskInstant
    {
        public TaskINodeDestroyableUpdateLife(INodeDestroyable nodeDestroyable) : base(nodeDestroyable)
        {
        }

        public override IEnumerator Execute()
        {
            if (item == null || item.GetLife() == null)
            {
                yield break;
            }

            INodeBuffable nodeBuffable = item as INodeBuffable;
            if (nodeBuffable != null && nodeBuffable.GetBuffs() != null)
            {
                // Copied first: a refresh task may add or remove buffs.
                List<IBuffTriggerRefreshLife> buffs = nodeBuffable.GetBuffs().Gets<IBuffTriggerRefreshLife>().ToList();
                foreach (IBuffTriggerRefreshLife buff in buffs)
                {
                    ITaskBuff task = buff.GetTask();
                    if (task == null)
                    {
                        continue;
                    }

                    task.SetNodeBuffable(nodeBuffable);
                    task.SetBuff(buff as Buff);
                    yield return Execute(task);
                }
            }

            if (item.Get() != null)
            {
                AppendStep(new StepHUDINodeDestroyableHealthRefresh(item));
            }
        }
    }
}
