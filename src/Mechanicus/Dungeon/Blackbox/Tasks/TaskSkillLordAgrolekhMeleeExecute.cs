using System.Collections;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using ZenveVik.AssetLibrary;


namespace Mechanicus.Dungeon.Blackbox.Tasks {
	/// <summary>
	/// Melee sweep of lord Agrolekh: every target of the area in front of him is struck at once, with
	/// no hit on empty tiles; the area effect of his weapon plays around him as he swings.
	/// </summary>
	public class TaskSkillLordAgrolekhMeleeExecute : TaskSkillAttackConeAreaTargetMultiProjectilesExecute {
		public TaskSkillLordAgrolekhMeleeExecute() {}

		public TaskSkillLordAgrolekhMeleeExecute(INodeSkillable nodeSkillable, ISkill skill) : base(
				nodeSkillable,
				skill
			) {}

		public override IEnumerator Execute() {
			if (CanExecute()) {
				VFXLibrary library = AssetLibrary.Get<VFXLibrary>();
				if (library != null && library.agrolekhAreaEffectMelee != null) {
					AppendStep(new StepVFXPlay<VFX>(library.agrolekhAreaEffectMelee, item.GetCenterPosition(), item.Get().transform.forward));
				}
			}

			yield return base.Execute();
		}

		protected override float WaitBetweenProjectiles() {
			return 0;
		}

		/// <summary>
		/// Zero means tiles of the area with nothing on them are not struck.
		/// </summary>
		protected override int GetMaxProjectilesOnEmptyNodes() {
			return 0;
		}
	}
}
