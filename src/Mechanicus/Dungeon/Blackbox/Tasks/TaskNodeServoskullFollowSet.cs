using System;
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// A servoskull settles on the node it was sent to, at the first free place around it (it
    /// keeps its place on a node it already follows), then does there what its skill asked for,
    /// once it has started following.
    /// </summary>
    public class TaskNodeServoskullFollowSet : TaskItem<NodeServoskull>
    {
        private readonly Node follow;

        private readonly Func<IEnumerator> customBehaviour;

        public TaskNodeServoskullFollowSet(NodeServoskull nodeServoskull, Node follow, Func<IEnumerator> customBehaviour = null) : base(nodeServoskull)
        {
            this.follow = follow;
            this.customBehaviour = customBehaviour;
        }

        public override IEnumerator Execute()
        {
            if (item == null || item.data == null)
            {
                yield break;
            }

            int index = 0;
            if (follow != null)
            {
                index = item.data.Follow == follow
                    ? item.data.followIndex
                    : SearchNodeServoskullConstraints.GetNextIndexPosition(follow);
            }

            AddAction(new ActionNodeServoskullSetFollow(item, follow, index));

            if (customBehaviour == null)
            {
                yield break;
            }

            yield return WaitUntilTimelineEmpty.Default;
            yield return customBehaviour();
        }

        protected override string AddToStringInfo()
        {
            return "follow: " + follow;
        }
    }
}
