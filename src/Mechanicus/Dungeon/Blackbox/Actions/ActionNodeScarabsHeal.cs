/*
 * Builds the scarabs' heal as two steps: a sound attached to the scarab's game object, then the
 * Repair animation trigger. Unlike the attack actions, Attack ignores its target, destination and
 * hitInfo. It waits for no animation event, so nothing is relayed to the target.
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
    public class ActionNodeScarabsHeal : ActionINodeAttack
    {
        public ActionNodeScarabsHeal() { }

        public override void BeginAttack() { }

        public override void Attack(TargetDestroyableInfo targetDestroyableInfo, Vector3? destination, IHitInfo hitInfo)
        {
            // This is the same event path the scarab move-began action plays, not a separate heal
            // sound.
            AppendStep(new StepFmodEventPlayOneShotAttached("event:/SFX/Character/Scarab/M_SFX_Deplacement_Scarabs", item.Get().gameObject, 0));
            AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Repair));
        }

        public override void EndAttack() { }
    }
}
