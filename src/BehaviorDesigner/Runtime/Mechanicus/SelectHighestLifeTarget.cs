/*
 * Picks the action whose destroyable target has the most HEALTH, as read from its life component.
 * Starting from int.MinValue lets the first action always qualify, and since only lower values are
 * skipped, the last of tied targets wins.
 */
using BehaviorDesigner.Runtime.Tasks;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Data.Entities;

namespace BehaviorDesigner.Runtime.Mechanicus
{
    [TaskCategory("Mechanicus/Select")]
    public class SelectHighestLifeTarget : SelectTarget
    {
        protected override void ChooseTarget () {
            int life = int.MinValue;
            foreach(TargetAction targetAction in sharedTargetActions.Value) {
                int value = targetAction.TargetDestroyableInfo.GetTarget().GetLife().Get(EntityLife.TYPE.HEALTH);
                if (value < life)
                    continue;
                life = value;
                targetActionSelected = targetAction;
            }
        }
    }
}
