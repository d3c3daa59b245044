/*
 * Gauss flayer overload attack. It keeps the chained cone-area single-target flow of its base
 * class and only supplies its own projectile VFX for the chain links. GetChainVfxStep builds an
 * overload container projectile between two points, aimed at the target and tied to its attack-hit
 * and hit-end events. GetChainVfxFloorStep builds the same effect without a target, for links
 * between two plain positions.
 */
using ZenveVik.AssetLibrary;
using ZenveVik.PathFinding;
using ZenveVik.Utils.YieldInstruction;

using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;

using UnityEngine;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	public class TaskSkillGaussFlayerOverloadExecute : TaskSkillAttackSingleTargetChainConeAreaExecute {
		public TaskSkillGaussFlayerOverloadExecute() {}

		public TaskSkillGaussFlayerOverloadExecute(INodeSkillable nodeSkillable, ISkill skill) : base(
				nodeSkillable,
				skill
			) {}

		protected override Step GetChainVfxStep(
			TargetDestroyableInfo target,
			Vector3? start = null,
			Vector3? destination = null
		) {
			// Missing endpoints fall back to the default target's point for the start and this
			// target's point for the end. This ensures both have values before .Value is read
			// below.
			start = start ?? GetDefaultTargetInfo().GetTargetPoint();
			destination = destination ?? target.GetTargetPoint();

			return new StepVFXProjectileContainerPlay<VFXGaussFlayerOverloadContainer>(
					AssetLibrary.Get<VFXLibrary>().gaussFlayerOverloadAttack,
					target.GetTarget(),
					target.GetTarget(),
					NodeConfig.EVENT.Attack_Hit.ToString(),
					NodeConfig.EVENT.Attack_Hit_End.ToString()
				)
				.SetPosition(start.Value, destination.Value);
		}

		protected override Step GetChainVfxFloorStep(Vector3 start, Vector3 destination) {
			return new StepVFXProjectileContainerPlay<VFXGaussFlayerOverloadContainer>(
					AssetLibrary.Get<VFXLibrary>().gaussFlayerOverloadAttack
				)
				.SetPosition(start, destination);
		}
	}
}
