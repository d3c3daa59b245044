/*
 * Revives a dead destroyable buffed node up to reanimationMax times. It appends camera and HUD
 * text steps, runs the revive with reanimationHeal, then shows and hides the health bar. It counts
 * the revive, clears the Reanimate_State animation parameter and turns units toward their closest
 * enemies.
 */
using System.Collections;
using BehaviorDesigner.Runtime.Tasks;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

public class TaskBuffReanimationProtocol : TaskBuff<BuffReanimationProtocolBeginTurn>
{
    public TaskBuffReanimationProtocol() { }

    public override IEnumerator Execute()
    {
        // Example: with reanimationMax 2 the node revives while the count is 0 or 1; after the
        // second revive the count is 2, and later deaths stop here.
        if (buff.reanimationCount >= buff.reanimationMax) yield break;
        if (SearchAllConstraints.NotDead(nodeBuffable)) yield break;
        if (!(nodeBuffable is INodeDestroyable nodeDestroyable)) yield break;

        AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, nodeBuffable.GetCenterPosition()));
        AppendStep(new StepHUDINodeTextInfoShow(nodeDestroyable, 3f).SetLine1(I2.Loc.ScriptLocalization.HUD.ReanimationProtocol, Color.white));
        // A Xenarite boss gets its health maximum set to reanimationHeal before the revive, so the
        // revive amount equals its new maximum.
        if (nodeDestroyable is NodeXenariteBoss)
            Apply(new GameEffectEntityLifeSetMax(nodeDestroyable.GetLife(), EntityLife.TYPE.HEALTH, buff.reanimationHeal));
        yield return Execute(new TaskINodeDestroyableRevive(nodeDestroyable, buff.reanimationHeal));
        AppendStep(new StepHUDINodeDestroyableHealthShow(nodeDestroyable, -1));
        AppendStep(new StepWait(2f));
        AppendStep(new StepHUDINodeDestroyableHealthHide(nodeDestroyable));
        // Increment reanimation count
        buff.reanimationCount++;
        AppendStep(new StepINodeAnimateParameter(nodeBuffable, "Reanimate_State", 0f));

        yield return Execute(new TaskUnitsLookAtClosestEnemies());
    }
}
