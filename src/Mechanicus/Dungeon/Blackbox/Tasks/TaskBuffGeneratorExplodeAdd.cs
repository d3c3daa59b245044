using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// The generator carrying the buff blows up: the explosion plays on it and it is destroyed at
	/// once, whatever life it had left. Each add of the buff blows up its own carrier.
	/// </summary>
	public class TaskBuffGeneratorExplodeAdd : TaskBuff<BuffGeneratorExplode>
	{
		public override IEnumerator Execute()
		{
			var destroyable = this.nodeBuffable as INodeDestroyable;
			if (destroyable == null || SearchAllConstraints.Dead(destroyable))
			{
				yield break;
			}

			VFXLibrary library = AssetLibrary.Get<VFXLibrary>();
			if (library != null && library.ctanFireballMoveableExplode != null)
			{
				AppendStep(new StepVFXPlay<VFX>(library.ctanFireballMoveableExplode, destroyable.GetCenterPosition()));
			}
			AppendStep(new StepFmodEventPlayOneShot("event:/ANIMATIONS_PERSONNAGES/FIREBALL_STATIC/M_Anim_FireballStatic_Appears"));

			// A flat hit of all the health it has left, which no armour stops.
			int health = destroyable.GetLife().Get(EntityLife.TYPE.HEALTH);
			TargetDestroyableInfo targetInfo = new TargetDestroyableInfo(null, destroyable)
				.OverrideDamages(new List<IHitInfoDamage> { new HitInfoDamage(health, health, DamageConstant.DAMAGE_TYPE.HEALTH) });
			IHitInfo hitInfo = new HitInfoFlatDamage(targetInfo);
			yield return Execute(new TaskINodeSkillableKill(this.nodeBuffable, hitInfo).SetForceSkill());
		}
	}
}
