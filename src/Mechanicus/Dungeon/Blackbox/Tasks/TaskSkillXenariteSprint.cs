/*
 * Announces a xenarite sprint. It centers the camera on the node, shows the localized sprint label
 * above it for 1.5 seconds and appends a matching 1.5-second wait. Steps are only appended; the
 * coroutine then ends at once.
 */
using System.Collections;

using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;

using UnityEngine;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	public class TaskSkillXenariteSprint : TaskItem<INodeSkillable> {
		public TaskSkillXenariteSprint() {}

		public TaskSkillXenariteSprint(INodeSkillable nodeSkillable) : base(nodeSkillable) {}

		public override IEnumerator Execute() {
			AppendStep(
				new StepCameraCenter(
					BattleManager.engine3D.containerCamera,
					item.GetCenterPosition(),
					1f
				)
			);
			AppendStep(new StepHUDINodeTextInfoShow(item, 1.5f).SetLine1(I2.Loc.ScriptLocalization.Console.Skill_Sprint, Color.white));
			AppendStep(new StepWait(1.5f));
			yield break;
		}
	}
}
