/*
 * Builds the Sicarian Infiltrator's ranged attack by handing all step building to
 * SingleShotWithPause. It passes the flechette blaster effect, its container type and the named
 * effect point. BeginAttack and EndAttack add no steps.
 */
using UnityEngine;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using FMOD.Studio;
using FMODUnity;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Data.Equipments;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    public class ActionNodeSicarianInfiltratorAttackFlechetteBlaster : ActionINodeAttack
    {
        public ActionNodeSicarianInfiltratorAttackFlechetteBlaster() { }

        public override void BeginAttack() { }

        public override void Attack(TargetDestroyableInfo targetDestroyableInfo, Vector3? destination, IHitInfo hitInfon)
        {
            // Only the container type, effect asset and point name differ from the Skitarii Ranger
            // rifle calls. The 0.2 pause, false flag, range triggers and hit events are the same.
            SingleShotWithPause<VFXFlechetteBlasterContainer>(0.2f, false, targetDestroyableInfo, destination, NodeConfig.TRIGGER.Attack_Range, NodeConfig.EVENT.VFX_Attack_Range, AssetLibrary.Get<VFXLibrary>().flechetteBlasterAttack, NodeConfig.EVENT.Attack_Hit, NodeConfig.EVENT.Attack_Hit_End, "POINT_VFX_FLECHETTE_BLASTER", NodeConfig.TRIGGER.Attack_Range_End);      
        }

        public override void EndAttack() { }
    }
}
