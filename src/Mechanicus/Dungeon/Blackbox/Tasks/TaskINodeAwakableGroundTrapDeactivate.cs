/*
 * Appends a deactivation step for the bound ground trap; the trap arrives later through
 * SetINodeAwakable, since the constructor takes none.
 */
using System.Collections;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskINodeAwakableGroundTrapDeactivate : TaskINodeAwakable<AreaTriggerGroundTrap>
	{
		public TaskINodeAwakableGroundTrapDeactivate()
		{
		}

		public override IEnumerator Execute()
		{
			this.AppendStep(new StepAreaTriggerGroundTrapDeactivate(nodeAwakable));
			yield break;
		}
	}
}
