/*
 * Supplies the beam and hit effects for the line-through-targets attack, choosing the xenarite
 * variant of each when the shooter IsXenarite.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using UnityEngine;
using ZenveVik.AssetLibrary;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	/// <summary>
	/// Solar atomiser shot: a beam that crosses the whole line, burning every unit on it. Heretek
	/// units fire the xenos variant of the beam.
	/// </summary>
	public class TaskSkillSolarAtomiserExecute : TaskSkillAttackLineThroughtTargetsExecute {
		public TaskSkillSolarAtomiserExecute() {}

		public TaskSkillSolarAtomiserExecute(INodeSkillable nodeSkillable, ISkill skill) : base(
				nodeSkillable,
				skill
			) {}

		protected override Step GetShotStep(Vector3 start, Vector3 end) {
			VFXLibrary library = AssetLibrary.Get<VFXLibrary>();
			VFXSolarAtomiserContainer beam = item.IsXenarite() ? library.solarAtomiserXenariteAttack : library.solarAtomiserAttack;
			// With no beam asset the method returns null instead of a step, so the shot gets no
			// effect step.
			if (beam == null) {
				return null;
			}

			return new StepVFXProjectileContainerPlay<VFXSolarAtomiserContainer>(beam).SetPosition(start, end);
		}

		protected override Step GetImpactStep(Vector3 position) {
			VFXLibrary library = AssetLibrary.Get<VFXLibrary>();
			VFXSolarAtomiserHitContainer hit = item.IsXenarite() ? library.solarAtomiserXenariteHit : library.solarAtomiserHit;
			// Unlike the shot, a missing hit asset falls back to the base impact step rather than
			// null.
			if (hit == null) {
				return base.GetImpactStep(position);
			}

			return new StepVFXPlay<VFXSolarAtomiserHitContainer>(hit, position);
		}
	}
}
