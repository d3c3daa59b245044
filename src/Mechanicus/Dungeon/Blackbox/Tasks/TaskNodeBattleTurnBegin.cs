using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Start of a full turn for a side, given by the node of its player: the units of the side
    /// that extract cognition may collect again, then the buffs the player holds for the start of
    /// its turns run (a cognition gain each turn...). A node that is no player's does nothing.
    /// </summary>
    public class TaskNodeBattleTurnBegin : TaskItem<Node>
    {
        /// <summary>
        /// Raised with the player node whose side begins its turn.
        /// </summary>
        public static event System.Action<NodePlayer> OnExecute;

        public TaskNodeBattleTurnBegin(Node node) : base(node)
        {
        }

        public override IEnumerator Execute()
        {
            if (item == null)
            {
                yield break;
            }

            NodePlayer nodePlayer = item.GetComponent<NodePlayer>();
            if (nodePlayer == null || nodePlayer.data == null)
            {
                yield break;
            }

            OnExecute?.Invoke(nodePlayer);

            foreach (INodeHacker hacker in GetHackers(nodePlayer))
            {
                hacker.ResetCollect();
            }

            if (nodePlayer.data.buffs == null)
            {
                yield break;
            }

            // Copied first: a task may add or remove buffs of the player.
            List<IBuffPlayerTriggerBeginTurnOwner> buffs = nodePlayer.data.buffs.Gets<IBuffPlayerTriggerBeginTurnOwner>().ToList();
            foreach (IBuffPlayerTriggerBeginTurnOwner buff in buffs)
            {
                ITaskBuff task = buff.GetTask();
                if (task == null)
                {
                    continue;
                }

                task.SetNodeBuffable(nodePlayer);
                task.SetBuff(buff as Buff);
                yield return Execute(task);
            }
        }

        private static IEnumerable<INodeHacker> GetHackers(NodePlayer nodePlayer)
        {
            HashSet<INodeHacker> hackers = new HashSet<INodeHacker>();
            foreach (INodeSkillable nodeSkillable in Search.INodeSkillables.GetAll())
            {
                INodeHacker hacker = nodeSkillable as INodeHacker;
                if (hacker != null && nodeSkillable.GetNodePlayer() == nodePlayer && hackers.Add(hacker))
                {
                    yield return hacker;
                }
            }
        }
    }
}
