/*
 * Starts a player-controlled node's battle turn: it first runs any room cinematic tied to the
 * before-playing trigger, then focuses that node.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using ZenveVik.Utils.YieldInstruction;
using UnityEngine;
using static Mechanicus.Dungeon.Timelines.TimelineConfig;

// ReSharper disable once CheckNamespace

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskBattleTurnPlayMe : TaskBattleTurnPlay
    {
        private readonly INodeControllable nodeControllable;

        public TaskBattleTurnPlayMe(INodeControllable nodeControllable)
        {
            this.nodeControllable = nodeControllable;
        }

        public override IEnumerator Execute()
        {
            // The cinematic check runs first, so a cinematic tied to this trigger is handled
            // before focus moves to the node.
            yield return Execute(new TaskCinematicCheck(BattleManager.room.cinematic, Cinematic.TRIGGERS.BATTLE_BEFORE_PLAYING));
            yield return Execute(new TaskINodeControllableFocus(nodeControllable));
        }
    }
}
