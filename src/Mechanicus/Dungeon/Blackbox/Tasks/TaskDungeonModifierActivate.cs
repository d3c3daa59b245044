using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using System.Collections;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Applies a dungeon modifier at the given level, LEVEL_0 by default, and then gives each of
    /// its necron buffs to the necron.
    /// </summary>
    public class TaskDungeonModifierActivate : TaskItem<DungeonModifier>, ITaskInstant
    {
        private readonly AWAKE_LEVEL level;

        public TaskDungeonModifierActivate(DungeonModifier modifier, AWAKE_LEVEL level = AWAKE_LEVEL.LEVEL_0) : base(modifier)
        {
            this.level = level;
        }

        public override IEnumerator Execute()
        {
            if (!Helpers.SearchDungeonConstraints.AwakeningGaugeActive())
            {
                yield break;
            }

            AddAction(new ActionDungeonAwakeAddModifier(item, level));

            // Buffs are added only after the modifier action, one task each, in list order.
            foreach (BuffPlayer buff in item.necronsBuffs)
            {
                yield return Execute(new TaskNodePlayerBuffAdd(DungeonManager.GetNecron(), buff));
            }
        }
    }
}
