using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Gives a buff to a whole side: the side's player keeps its own copy, and unless the buff
    /// acts on the player only, its add trigger runs for each unit of the side in play, so the
    /// effect reaches all of them.
    /// </summary>
    public class TaskNodePlayerBuffAdd : TaskItem<NodePlayer>
    {
        private readonly BuffPlayer buff;

        /// <summary>
        /// The copy the player holds, known once the task ran.
        /// </summary>
        public Buff generatedBuff;

        public TaskNodePlayerBuffAdd(NodePlayer nodePlayer, BuffPlayer buff) : base(nodePlayer)
        {
            this.buff = buff;
        }

        public override IEnumerator Execute()
        {
            if (item == null || buff == null)
            {
                yield break;
            }

            ActionINodeBuffableAdd action = AddAction(new ActionINodeBuffableAdd(item, buff));
            generatedBuff = action.generatedBuff;
            if (generatedBuff == null || generatedBuff is BuffPlayerOnly)
            {
                yield break;
            }

            IBuffTriggerAdd buffTriggerAdd = generatedBuff as IBuffTriggerAdd;
            if (buffTriggerAdd == null)
            {
                yield break;
            }

            List<INodeBuffable> units = SearchINodeBuffableFactory.GetAllActive(item);
            foreach (INodeBuffable unit in units)
            {
                ITaskBuff task = buffTriggerAdd.GetTask();
                if (task == null)
                {
                    continue;
                }

                task.SetNodeBuffable(unit);
                task.SetBuff(generatedBuff);
                yield return Execute(task);
            }
        }

        protected override string AddToStringInfo()
        {
            return "buff: " + buff;
        }
    }
}
