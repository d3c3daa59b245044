/*
 * Decides whether the battle has ended. It first re-checks and refreshes the objectives, then runs
 * victory if every objective has succeeded, or defeat if no techpriests remain. The optional
 * callback is told true when either outcome ran and false otherwise, and its enumerator is yielded
 * so it finishes within this task.
 */
using System;
using System.Collections;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskBattleCheckEnd : Task
    {
        Func<bool, IEnumerator> onEnded;
        private bool isVictory;

        public TaskBattleCheckEnd(Func<bool, IEnumerator> onEnded)
        {
            this.onEnded = onEnded;
        }
        
        public override IEnumerator Execute()
        {
            // Objective states must be checked and refreshed before CheckVictory reads them.
            yield return Execute(new TaskBattleObjectivesCheck(true));
            yield return Execute(new TaskBattleObjectivesRefresh());
            
            if (CheckVictory())
            {
                yield return Execute(new TaskBattleVictory());
                if (onEnded != null) yield return onEnded(true);
                yield break;
            }

            // Victory is tested first, so if all objectives succeed the battle counts as won even
            // when no techpriests remain.
            if (!SearchBattleConstraints.HasTechpriests())
            {
                yield return Execute(new TaskBattleDefeat());
                if (onEnded != null) yield return onEnded(true);
                yield break;
            }

            if (onEnded != null) yield return onEnded(false);
        }

        private bool CheckVictory()
        {
            // An empty objective list returns true, so such a room counts as won at the first
            // check.
            foreach (ObjectiveBattle objective in BattleManager.room.template.data.objectives)
            {
                if (objective.GetState() != Objective.STATE.SUCCESS) return false;
            }

            return true;
        }
    }
}
