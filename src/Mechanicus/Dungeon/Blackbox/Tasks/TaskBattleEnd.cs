/*
 * Tears down the battle state that both victory and defeat go through. It queues a game-context
 * reset step, and on a win collects every collectable tactical point for the Mechanicus player.
 * Then, whatever the outcome, it removes bleeding targets, ends the battle for each active node,
 * deactivates canticles, adds the battle-end action and raises OnExecute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using static Mechanicus.Dungeon.Data.Level.DungeonManager.TEST_MOD;

// ReSharper disable once CheckNamespace

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskBattleEnd : Task
    {
        private readonly bool victory;

        public TaskBattleEnd(bool victory)
        {
            this.victory = victory;
        }

        /// <summary>
        /// Static, so one subscription hears every battle end; raised as the last step, after the
        /// battle-end action is added.
        /// </summary>
        public static event System.Action OnExecute;
        
        public override IEnumerator Execute()
        {
            AppendStep(new StepGameContextReset());

            if (victory)
            {
                int i = 0;
                foreach (var collectable in SearchINodeTacticalPointCollectableFactory.GetAllCollectable())
                {
                    // The running index i gives each collection its own interactive step layer,
                    // e.g. the third collectable uses GetInteractiveLayer(2).
                    yield return Execute(new TaskINodeTacticalPointCollect(collectable, DungeonManager.GetMechanicus(), collectable.GetTacticalPoint()).SetStepLayer(TimelineConfig.GetInteractiveLayer(i)));
                    i++;
                }
            }
            
            yield return Execute(new TaskFlayedOneBleedingTargetRemove());

            foreach (var nodeCataleptean in SearchNodeFactory.GetAllActive())
            {
                yield return Execute(new TaskNodeBattleEnd(nodeCataleptean));
            }
            
            // Walks the canticle list from Count-1 down to 0, so if a deactivation removes its own
            // entry, the indices still to visit stay valid.
            for (int i = BattleManager.battleData.canticles.Count-1; i >= 0; i--)
            {
                yield return Execute(new TaskCanticleDeactivate(BattleManager.battleData.canticles[i]));
            }

            AddAction(new ActionBattleEnd());

            OnExecute?.Invoke();
        }
    }
}
