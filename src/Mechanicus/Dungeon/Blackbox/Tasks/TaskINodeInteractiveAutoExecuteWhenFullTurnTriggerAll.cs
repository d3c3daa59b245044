using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// At the start of a full turn, runs one after the other the interactive nodes set to run by
    /// themselves at that turn (platforms coming up at a given turn).
    /// </summary>
    public class TaskINodeInteractiveAutoExecuteWhenFullTurnTriggerAll : Task
    {
        public TaskINodeInteractiveAutoExecuteWhenFullTurnTriggerAll()
        {
        }

        /// <summary>
        /// The interactive nodes in play that run by themselves at the current full turn.
        /// </summary>
        public List<INodeInteractive> GetAvailableNodeInteractives()
        {
            List<INodeInteractive> result = new List<INodeInteractive>();
            if (BattleManager.TurnManager == null)
            {
                return result;
            }

            int fullTurn = BattleManager.TurnManager.GetTurnNumber();
            foreach (INodeInteractive nodeInteractive in SearchINodeInteractiveFactory.GetAllActiveCanExecute())
            {
                if (SearchINodeInteractiveConstraints.CanAutoExecuteAtFullTurn(nodeInteractive, fullTurn))
                {
                    result.Add(nodeInteractive);
                }
            }

            return result;
        }

        public override IEnumerator Execute()
        {
            foreach (INodeInteractive nodeInteractive in GetAvailableNodeInteractives())
            {
                ITaskINodeInteractive task = GetTaskExecute(nodeInteractive);
                if (task == null)
                {
                    continue;
                }

                task.SetINodeInteractive(nodeInteractive);
                yield return Execute(task);
            }
        }

        private static ITaskINodeInteractive GetTaskExecute(INodeInteractive nodeInteractive)
        {
            EmergePlatform platform = nodeInteractive as EmergePlatform;
            return platform != null ? platform.GetTaskActivate() : null;
        }
    }
}
