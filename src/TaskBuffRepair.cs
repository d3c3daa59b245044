/*
 * Heals a living, damaged, destroyable buffed node by hpRestored health. It appends camera, HUD
 * text, an optional animation and faction-specific VFX steps. It then builds a heal hit and runs
 * the repair task if the clamped heal still affects health. Finally it appends a wait and waits
 * for the timeline to empty.
 */
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

public class TaskBuffRepair<T> : TaskBuff<T> where T : Buff
{
    /// <summary>
    /// Picks which VFX set the repair plays.
    /// </summary>
    public enum TYPE
    {
        MECHANICUS,
        NECRON
    }

    private TYPE type;
    private int hpRestored = 1;
    /// <summary>
    /// Format string for the HUD line, filled with hpRestored.
    /// </summary>
    private string localizedString;
    private NodeConfig.TRIGGER animationTrigger;

    public TaskBuffRepair(int hpRestored, TYPE type, string localizedString, NodeConfig.TRIGGER animationTrigger)
    {
        this.hpRestored = hpRestored;
        this.type = type;
        this.localizedString = localizedString;
        this.animationTrigger = animationTrigger;
    }

    public override IEnumerator Execute()
    {
        if (!(nodeBuffable is INodeDestroyable nodeDestroyable)) yield break;
        // Nodes at full health, and dead nodes, get no steps at all.
        if (SearchINodeDestroyableConstraints.HasMaxHpHealth(nodeDestroyable) || SearchAllConstraints.Dead(nodeDestroyable)) yield break;

        AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, nodeBuffable.GetCenterPosition()));
        AppendStep(new StepHUDINodeTextInfoShow(nodeBuffable, 2f).SetLine2(localizedString.Format(hpRestored), ColorConstant.health));

        // TRIGGER.None means no animation step is appended.
        if (animationTrigger != NodeConfig.TRIGGER.None)
        {
            AppendStep(new StepINodeAnimateStateFactory(nodeBuffable, animationTrigger));
        }

        switch (type)
        {
            case TYPE.MECHANICUS:
                AppendStep(new StepVFXPlay<Mechanicus.Dungeon.Vfxs.VFX>(ZenveVik.AssetLibrary.AssetLibrary.Get<Mechanicus.Dungeon.Data.Libraries.VFXLibrary>().heal, nodeBuffable.GetCenterPosition()));
                Vector3 posVFXRepairSparks = nodeBuffable.GetCenterPosition();
                // The sparks sit 1.1 units above the node's center, while the heal VFX plays at
                // the center.
                posVFXRepairSparks.y += 1.1f;
                AppendStep(new StepVFXPlay<Mechanicus.Dungeon.Vfxs.VFX>(ZenveVik.AssetLibrary.AssetLibrary.Get<Mechanicus.Dungeon.Data.Libraries.VFXLibrary>().repairSparks, posVFXRepairSparks));
                break;
            case TYPE.NECRON:
                AppendStep(new StepVFXPlay<Mechanicus.Dungeon.Vfxs.VFX>(ZenveVik.AssetLibrary.AssetLibrary.Get<Mechanicus.Dungeon.Data.Libraries.VFXLibrary>().healXenarite, nodeBuffable.GetCenterPosition()));
                break;
        }

        // Uses a single zero offset, with hpRestored as both ends of the health range: hpRestored
        // 4 gives HitInfoDamage(4, 4, HEALTH).
        TargetDestroyableInfo targetInfo = new TargetDestroyableInfo(nodeBuffable as INodeSkillable, nodeBuffable.GridNode, nodeDestroyable, new List<Vector3>() { Vector3.zero }).SetResearcher(new SkillBehaviourTargetInfo()).OverrideDamages(new List<IHitInfoDamage>() { new HitInfoDamage(hpRestored, hpRestored, DamageConstant.DAMAGE_TYPE.HEALTH) });
        HitInfoHeal hitInfo = new HitInfoHeal(targetInfo);
        // Stops when the clamped values hold no health entry; the text and VFX steps appended
        // above stay in place, but the repair task and the final wait do not run.
        if (((IHitInfo)hitInfo).GetClampedValues().ContainsKey(EntityLife.TYPE.HEALTH) == false) yield break;

        yield return Execute(new TaskINodeDestroyableRepair(nodeDestroyable, hitInfo));

        AppendStep(new StepWait(1.5f));

        yield return WaitUntilTimelineEmpty.Default;
    }
}
