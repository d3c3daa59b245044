/*
 * Builds the steps of the servitor's melee attack. Attack triggers the melee animation and plays a
 * hit or missed sound chosen from hitInfo. It then waits for the attacker's Attack_Hit event and
 * spawns an impact effect only on a hit. Finally it forwards Attack_Hit and Attack_Hit_End to the
 * target as the attacker raises them. BeginAttack and EndAttack add no steps.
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
    public class ActionNodeServitorAttackArmVice : ActionINodeAttack
    {
        public ActionNodeServitorAttackArmVice() { }

        public override void BeginAttack() { }

        public override void Attack(TargetDestroyableInfo targetDestroyableInfo, Vector3? destination, IHitInfo hitInfo)
        {
            // Unlike the scarab attack, the animation trigger is queued before the sound here.
            AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Attack_Melee));

            if (hitInfo.HasHit())
            {
                AppendStep(new StepFmodEventPlayOneShotAttached("event:/ANIMATIONS_PERSONNAGES/SERVITOR/M_Anim_SERVITOR_Attack_Melee", item.Get().gameObject, 0));
            }
            else
            {
                AppendStep(new StepFmodEventPlayOneShotAttached("event:/ANIMATIONS_PERSONNAGES/SERVITOR/M_Anim_SERVITOR_Attack_Melee_MISSED", item.Get().gameObject, 0));
            }

            AppendStep(new StepWaitForNodeEvent(item.Get(), NodeConfig.EVENT.Attack_Hit));

            // hitInfo is checked a second time because the impact effect must sit after the wait,
            // at the moment the attacker's hit event arrives.
            if (hitInfo.HasHit())
            {
                Vector3 pos = targetDestroyableInfo.GetTargetPoint();
                // When destination has a value it replaces the target point; when it is null the
                // impact plays at GetTargetPoint().
                if (destination.HasValue) { pos = destination.Value; }

                AppendStep(new StepVFXPlay<VFX>(AssetLibrary.Get<VFXLibrary>().impactLvl1, pos));
            }

            AppendStep(new StepNodeTriggerEvent(targetDestroyableInfo.GetTarget().Get(), NodeConfig.EVENT.Attack_Hit));
            AppendStep(new StepWaitForNodeEvent(item.Get(), NodeConfig.EVENT.Attack_Hit_End));
            AppendStep(new StepNodeTriggerEvent(targetDestroyableInfo.GetTarget().Get(), NodeConfig.EVENT.Attack_Hit_End));
        }

        public override void EndAttack() { }
    }
}
