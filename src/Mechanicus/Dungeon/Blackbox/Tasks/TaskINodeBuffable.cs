/*
 * Abstract base for instant tasks on a buffable node, keeping it in a protected field; the
 * parameterless constructor leaves that field null.
 */
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public abstract class TaskINodeBuffable : Task, ITaskInstant
	{
        protected INodeBuffable nodeBuffable;

        protected TaskINodeBuffable()
        {
        }

	    protected TaskINodeBuffable(INodeBuffable nodeBuffable)
	    {
	        this.nodeBuffable = nodeBuffable;
	    }
	}
}
