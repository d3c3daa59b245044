using System.Collections;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskSkipBattle : Task
    {
        public TaskSkipBattle() : base()
        {

        }

        /// <summary>
        /// Skipping a battle resolves it as a victory.
        /// </summary>
        public override IEnumerator Execute()
        {
            yield return Execute(new TaskBattleVictory());
        }
    }
}
