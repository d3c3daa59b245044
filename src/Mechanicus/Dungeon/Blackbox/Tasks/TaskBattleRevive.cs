/*
 * Advances the revive countdown of one knocked-out node and revives it once the countdown runs
 * out. Nodes that are not dead, or not owned by the Necron player, are left alone. Camera, health
 * HUD and the cooldown sound are shown only when the node is scanned.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using I2.Loc;
using UnityEngine;
using static Mechanicus.Dungeon.Entities.INodeDestroyableExtensions;

// ReSharper disable once CheckNamespace

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskBattleRevive : TaskItem<INodeDestroyable>
    {
        public TaskBattleRevive(INodeDestroyable nodeDestroyable) : base(nodeDestroyable)
        {
        }

        public override IEnumerator Execute()
        {
            //Si no está muerto este cataléptico se finaliza la tarea
            if (SearchAllConstraints.NotDead(item))
            {
                yield break;
            }

            //Si no es necron, porque pertenece a los otros jugadores, se finaliza la tarea
            if (item.GetNodePlayer() != DungeonManager.GetNecron())
            {
                yield break;
            }

            if(IsScanned(item))
            {
                AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, item.GetCenterPosition()));
                AppendStep(new StepHUDINodeDestroyableHealthShow(item));
                AppendStep(new StepWait(1));
                AppendStep(new StepFmodEventPlayOneShotDelayed("event:/SFX/M_Necrons_HUD_Reanimate_Cooldown_2D", 0.1f));
            }
            
            //Si está muerto el cataléptico, empezar cooldown de revivir
            AddAction(new ActionINodeDestroyableKnockoutRefresh(item, item.ReviveCountdown - 1));
            
            //Añadimos la tarea de refrescar el estado del nodo
            yield return Execute(new TaskNodeRefreshState(item.Get(), true));

            if (IsScanned(item))
            {
                AppendStep(new StepWait(1));
                AppendStep(new StepHUDINodeDestroyableHealthHide(item));
            }

            // Any positive countdown ends the task here, leaving the node knocked out.
            if (item.ReviveCountdown > 0)
            {
                yield break;
            }

            // Before reviving, a short pause, a camera recentre on the node and a white localized
            // reanimation banner are queued.
            AppendStep(new StepWait(0.4f));
            AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, item.GetCenterPosition())
                .SetWaitTime(0.8f));
            AppendStep(new StepHUDINodeTextInfoShow(item, 3).SetLine1(ScriptLocalization.HUD.ReanimationProtocol, Color.white));
            
            yield return Execute(new TaskINodeDestroyableRevive(item));
            
            if (IsScanned(item))
            {
                AppendStep(new StepHUDINodeDestroyableHealthShow(item));
                AppendStep(new StepWait(2));
                AppendStep(new StepHUDINodeDestroyableHealthHide(item));
            }

            // Waits for every queued step to play out before the task ends.
            yield return WaitUntilTimelineEmpty.Default;
        }
    }
}
