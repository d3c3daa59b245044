using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Helpers;
using System.Collections;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Lowers the awakening gauge by nb. Unlike the increase task, it shows no popup and activates
    /// no nodes.
    /// </summary>
    public class TaskDungeonAwakeDecrease : Task, ITaskInstant
    {
        private readonly int nb;

        public TaskDungeonAwakeDecrease(int nb) : base()
        {
            this.nb = nb;
        }

        public override IEnumerator Execute()
        {
            if (!SearchDungeonConstraints.AwakeningGaugeActive())
            {
                yield break;
            }

            // Modifiers are refreshed after the decrease so they match the new gauge value.
            AddAction(new ActionDungeonAwakeDecrease(nb));

            yield return Execute(new TaskDungeonModifierRefresh());
        }
    }
}
