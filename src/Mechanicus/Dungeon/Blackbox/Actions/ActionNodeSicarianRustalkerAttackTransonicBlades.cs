/*
 * Builds the Rustalker's melee attack, whose animation and sounds depend on a strike count read
 * from a critical-up buff. Attack passes that count to the animator as Melee_Power and triggers
 * the melee animation. On a miss it plays the missed sound that matches the count. It waits for
 * the attacker's Attack_Hit, adds an impact effect and camera shake on a hit, then forwards the
 * hit events to the target.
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
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Helpers;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    public class ActionNodeSicarianRustalkerAttackTransonicBlades : ActionINodeAttack
    {
        public ActionNodeSicarianRustalkerAttackTransonicBlades() { }

        public override void BeginAttack() { }

        public override void Attack(TargetDestroyableInfo targetDestroyableInfo, Vector3? destination, IHitInfo hitInfo)
        {
            INodeBuffable nodeBuffable = item as INodeBuffable;

            // Defaults to 1 when the node is not buffable or has no such buff; Melee_Power is then
            // left unset and a miss uses the single-strike sound.
            int nbAttack = 1;
            if (nodeBuffable != null) 
            {
                BuffSicarianRustalkerCriticalUpAfterAttack buff = nodeBuffable.GetBuffs().Get<BuffSicarianRustalkerCriticalUpAfterAttack>();
                if(buff != null)
                {
                    AppendStep(new StepINodeAnimateParameter(item, "Melee_Power", buff.nbAttack));
                    nbAttack = buff.nbAttack;
                }
            }
            AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Attack_Melee));




            // A hit adds no sound step in this method; only misses are voiced here.
            if (!hitInfo.HasHit())
            {
                // Only counts 1 to 3 have a missed sound; for example, nbAttack 4 plays no sound
                // at all on a miss.
                if (nbAttack == 1)
                {
                    AppendStep(new StepFmodEventPlayOneShotAttached("event:/ANIMATIONS_PERSONNAGES/SICARIAN_Rustalker/M_Anim_SicarianRustalker_Attack_Melee_1_MISSED_REVERB_2D", item.Get().gameObject, 0));
                }
                else if (nbAttack == 2)
                {
                    AppendStep(new StepFmodEventPlayOneShotAttached("event:/ANIMATIONS_PERSONNAGES/SICARIAN_Rustalker/M_Anim_SicarianRustalker_Attack_Melee_2_MISSED_REVERB_2D", item.Get().gameObject, 0));
                }
                else if (nbAttack == 3)
                {
                    AppendStep(new StepFmodEventPlayOneShotAttached("event:/ANIMATIONS_PERSONNAGES/SICARIAN_Rustalker/M_Anim_SicarianRustalker_Attack_Melee_3_MISSED_REVERB_2D", item.Get().gameObject, 0));
                }

               
            }
            AppendStep(new StepWaitForNodeEvent(item.Get(), NodeConfig.EVENT.Attack_Hit));
            if (hitInfo.HasHit())
            {
                Vector3 posImpact = targetDestroyableInfo.GetTargetPoint();
                // A set destination replaces the target point as the impact position.
                if (destination.HasValue) { posImpact = destination.Value; }

                AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().powerSwordAttack, posImpact));
                // The shake uses the shared battle camera container and is queued only on a hit,
                // right after the impact effect.
                AppendStep(new StepCameraShake(BattleManager.engine3D.containerCamera, 0.3f));
            }


            // Forwarding comes after the impact steps, so the target reacts once the effect and
            // shake are queued.
            AppendStep(new StepNodeTriggerEvent(targetDestroyableInfo.GetTarget().Get(), NodeConfig.EVENT.Attack_Hit));
            AppendStep(new StepWaitForNodeEvent(item.Get(), NodeConfig.EVENT.Attack_Hit_End));
            AppendStep(new StepNodeTriggerEvent(targetDestroyableInfo.GetTarget().Get(), NodeConfig.EVENT.Attack_Hit_End));
        }

        public override void EndAttack() { }
    }
}
