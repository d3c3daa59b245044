/*
 * Builds the Skitarii Ranger's disabling shot by delegating to SingleShotWithPause with the
 * galvanic rifle effect, container type and effect point. BeginAttack and EndAttack add no steps.
 */
using FMOD.Studio;
using FMODUnity;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Vfxs;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    public class ActionNodeSkitariiRangerAttackDisableShot : ActionINodeAttack
    {
        public ActionNodeSkitariiRangerAttackDisableShot() { }

        public override void BeginAttack() { }
        
        public override void Attack(TargetDestroyableInfo targetDestroyableInfo, Vector3? destination, IHitInfo hitInfon)
        {
            // The call matches ActionNodeSkitariiRangerAttackGalvanicRifle argument for argument,
            // so both attacks queue the same steps. The hitInfo parameter is not passed on.
            SingleShotWithPause<VFXGalvanicRifleContainer>(0.2f, false, targetDestroyableInfo, destination, NodeConfig.TRIGGER.Attack_Range, NodeConfig.EVENT.VFX_Attack_Range, AssetLibrary.Get<VFXLibrary>().galvanicRifleAttack, NodeConfig.EVENT.Attack_Hit, NodeConfig.EVENT.Attack_Hit_End, "POINT_VFX_GALVANIC_RIFLE", NodeConfig.TRIGGER.Attack_Range_End);
        }

        public override void EndAttack() { }
    }
}
