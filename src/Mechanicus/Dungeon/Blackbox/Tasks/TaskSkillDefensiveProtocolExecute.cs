/*
 * Plays the defensive protocol skill after the shared skill-execute flow has run. It queues a
 * repaired animation, a half-second pause and the generic buff-added VFX at the caster's center.
 * It then shows two coloured HUD lines with the physical and energetic armor values taken from the
 * skill's owner buffs, holds them for three seconds and ends the skill.
 */
using System.Collections;

using ZenveVik.AssetLibrary;
using ZenveVik.Utils.YieldInstruction;

using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using ZenveVik.Utils.I2Localization;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	public class TaskSkillDefensiveProtocolExecute : TaskINodeSkillableSkillExecute {
		public TaskSkillDefensiveProtocolExecute() {}

		public TaskSkillDefensiveProtocolExecute(INodeSkillable nodeSkillable, ISkill skill) : base(
				nodeSkillable,
				skill
			) {}

		public override IEnumerator Execute() {
			yield return base.Execute();

			AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Repaired));
			AppendStep(new StepWait(0.5f));
			AppendStep(
				new StepVFXPlay<VFX>(
					AssetLibrary.Get<VFXLibrary>().genericBuffAdded,
					item.GetCenterPosition()
				)
			);

			// Both buffs come from the skill's owner-buffable behaviour and are dereferenced
			// without a check, so the skill must carry both buff types.
			BuffUpdateArmorEnergicalMax buffArmorEner =
				skill.Get<SkillBehaviourOwnerBuffable>().GetBuff<BuffUpdateArmorEnergicalMax>();
			BuffUpdateArmorPhysicalMax buffArmorPhys =
				skill.Get<SkillBehaviourOwnerBuffable>().GetBuff<BuffUpdateArmorPhysicalMax>();
			AppendStep(
				new StepHUDINodeTextInfoShow(item, -1)
					.SetLine1(
						I2LocalizationManager.Format(
							I2.Loc.ScriptLocalization.Effects.HUD_Gain_Armor_Physic,
							buffArmorPhys.armorMelee
						),
						ColorConstant.armorPhysical
					)
					.SetLine2(
						I2LocalizationManager.Format(
							I2.Loc.ScriptLocalization.Effects.HUD_Gain_Armor_Energ,
							buffArmorEner.armorEnergical
						),
						ColorConstant.armorEnergetic
					)
			);
			AppendStep(new StepWait(3f));
			// Ending the skill is run only after every step above has been appended.
			yield return Execute(new TaskINodeSkillableSkillEnd(item, skill));
		}
	}
}
