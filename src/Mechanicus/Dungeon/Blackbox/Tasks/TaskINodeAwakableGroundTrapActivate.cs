/*
 * Appends an activation step for the bound ground trap; the trap arrives later through
 * SetINodeAwakable, since the constructor takes none.
 */
using System.Collections;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskINodeAwakableGroundTrapActivate : TaskINodeAwakable<AreaTriggerGroundTrap>
	{
		public TaskINodeAwakableGroundTrapActivate()
		{
		}

		public override IEnumerator Execute()
		{
			this.AppendStep(new StepAreaTriggerGroundTrapActivate(nodeAwakable));
			yield break;
		}
	}
}
