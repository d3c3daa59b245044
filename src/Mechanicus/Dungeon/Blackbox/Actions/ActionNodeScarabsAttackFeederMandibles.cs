/*
 * Builds the timeline steps of a scarab melee attack. Attack picks a hit or dodge sound from
 * hitInfo, animates the attacker, and relays its animation events to the target: each Attack_Hit
 * and Attack_Hit_End the attacker raises is re-raised on the target. This keeps the target's
 * reaction in time with the blow. BeginAttack and EndAttack add no steps.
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
    public class ActionNodeScarabsAttackFeederMandibles : ActionINodeAttack
    {
        public ActionNodeScarabsAttackFeederMandibles() { }

        public override void BeginAttack() { }

        public override void Attack(TargetDestroyableInfo targetDestroyableInfo, Vector3? destination, IHitInfo hitInfo)
        { 
            // The sound step is queued first, 0.2 seconds ahead of the animation trigger; a miss
            // plays the dodge variant instead.
            if (hitInfo.HasHit())
            {
                AppendStep(new StepFmodEventPlayOneShotAttached("event:/SFX/Character/Scarab/M_SFX_Attack_Scarabs", item.Get().gameObject, 0));
            }
            else
            {
                AppendStep(new StepFmodEventPlayOneShotAttached("event:/SFX/Character/Scarab/M_SFX_Attack_DODGE_Scarabs", item.Get().gameObject, 0));
            }

            AppendStep(new StepWait(0.2f));
            AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Attack_Melee));
            // The target's event is triggered only after the attacker's own event arrives, which
            // keeps each pair in order.
            AppendStep(new StepWaitForNodeEvent(item.Get(), NodeConfig.EVENT.Attack_Hit));
            AppendStep(new StepNodeTriggerEvent(targetDestroyableInfo.GetTarget().Get(), NodeConfig.EVENT.Attack_Hit));
            AppendStep(new StepWaitForNodeEvent(item.Get(), NodeConfig.EVENT.Attack_Hit_End));
            AppendStep(new StepNodeTriggerEvent(targetDestroyableInfo.GetTarget().Get(), NodeConfig.EVENT.Attack_Hit_End));
        }

        public override void EndAttack() { }
    }
}
