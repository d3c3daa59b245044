using System;
using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using UnityEngine;

namespace Mechanicus.Data.Canticles
{
    /// <summary>
    /// Repairs healPoints of health on every unit of the singing player the canticle targets;
    /// units at full health are left out.
    /// </summary>
    [Serializable]
    public class TaskCanticleExecuteHeal : TaskCanticleExecute
    {
        public int healPoints = 1;

        protected override IEnumerator OnExecute()
        {
            if (healPoints <= 0)
            {
                yield break;
            }

            // The targets are listed first, since a repair could change the search containers.
            List<INodeDestroyable> targets = new List<INodeDestroyable>(GetTargets());
            foreach (INodeDestroyable target in targets)
            {
                if (SearchINodeDestroyableConstraints.HasMaxHpHealth(target))
                {
                    continue;
                }

                AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().heal, target.GetCenterPosition()));

                // The heal amount is carried as a HEALTH damage entry, min and max both
                // healPoints.
                TargetDestroyableInfo targetInfo = new TargetDestroyableInfo(target as INodeSkillable, target.GridNode, target, new List<Vector3>() { Vector3.zero })
                    .SetResearcher(new SkillBehaviourTargetInfo())
                    .OverrideDamages(new List<IHitInfoDamage>() { new HitInfoDamage(healPoints, healPoints, DamageConstant.DAMAGE_TYPE.HEALTH) });
                yield return Execute(new TaskINodeDestroyableRepair(target, new HitInfoHeal(targetInfo)));
            }
        }
    }
}
