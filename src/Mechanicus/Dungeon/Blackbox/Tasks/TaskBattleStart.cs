/*
 * Defines a battle-start task whose Execute ends at once, so running it appends no steps or
 * actions and completes immediately.
 */
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskBattleStart : Task
    {
        public TaskBattleStart()
        {
        }

        public override System.Collections.IEnumerator Execute()
        {
            yield break;
        }
    }
}
