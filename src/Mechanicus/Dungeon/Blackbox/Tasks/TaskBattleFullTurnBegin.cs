/*
 * Begins a new full battle turn. It runs the new-turn task, then starts the battle turn for the
 * Mechanicus, Necron and Xenarite nodes in that order, each finishing before the next. Last, it
 * runs the task that auto-executes interactive nodes triggered by a full turn.
 */
using System.Collections;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskBattleFullTurnBegin : Task
    {
        public TaskBattleFullTurnBegin()
        {
        }
        
        public override IEnumerator Execute()
        {
            yield return Execute(new TaskBattleFullTurnNew());
            yield return Execute(new TaskNodeBattleTurnBegin(DungeonManager.GetMechanicus().Node));
            yield return Execute(new TaskNodeBattleTurnBegin(DungeonManager.GetNecron().Node));
            yield return Execute(new TaskNodeBattleTurnBegin(DungeonManager.GetXenarite().Node));
            yield return FullTurn();
        }

        private IEnumerator FullTurn()
        {
            yield return TriggerInteractive();
        }

        private IEnumerator TriggerInteractive()
        {
            // The task is built first so its available interactives can be enumerated before it is
            // executed.
            var task = new TaskINodeInteractiveAutoExecuteWhenFullTurnTriggerAll();
            
            foreach (INodeInteractive interactive in task.GetAvailableNodeInteractives())
            {
            }
            
            yield return Execute(task);
        }
    }
}
