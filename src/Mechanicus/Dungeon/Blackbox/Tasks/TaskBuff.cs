using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Base of the tasks handed out by buff triggers. The buffed node and the buff are bound
    /// through ITaskBuff before the task runs; a buff of another type than T is kept as null.
    /// </summary>
    public abstract class TaskBuff<T> : Task, ITaskBuff where T : Buff
    {
        protected INodeBuffable nodeBuffable;

        protected T buff;

        protected TaskBuff()
        {
        }

        public void SetNodeBuffable(INodeBuffable nodeBuffable)
        {
            this.nodeBuffable = nodeBuffable;
        }

        public void SetBuff(Buff buff)
        {
            this.buff = buff as T;
        }

        protected override string AddToStringInfo()
        {
            return "node: " + nodeBuffable + " buff: " + buff;
        }
    }
}
