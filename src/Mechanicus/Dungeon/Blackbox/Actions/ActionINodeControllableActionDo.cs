using System.Collections.Generic;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// A unit spends the action of its turn (an attack or an ability of the ACTION type); it has
    /// no other action until its turn ends (ActionINodeControllableTurnEnd) or the battle ends
    /// (ActionBattleEnd).
    /// A battle is saved at the start of a unit's turn, before it can act, so the spent actions
    /// are not part of the save.
    /// </summary>
    public class ActionINodeControllableActionDo : ActionItem<INodeControllable>
    {
        private static readonly HashSet<INodeControllable> actionsDone = new HashSet<INodeControllable>();

        public ActionINodeControllableActionDo(INodeControllable nodeControllable) : base(nodeControllable)
        {
        }

        public override void ManageGameEffects()
        {
            if (item == null)
            {
                return;
            }

            actionsDone.Add(item);
        }

        /// <summary>
        /// The skill bar shows the unit's other actions as spent.
        /// </summary>
        public override void ManageSteps()
        {
            AppendStep(new StepUISkillsRefreshSkills());
        }

        /// <summary>
        /// Gives the unit its action back, as at the end of its turn.
        /// </summary>
        public static void Reset(INodeControllable nodeControllable)
        {
            if (nodeControllable == null)
            {
                return;
            }

            actionsDone.Remove(nodeControllable);
        }

        /// <summary>
        /// Gives every unit its action back, as at the end of a battle.
        /// </summary>
        public static void ResetAll()
        {
            actionsDone.Clear();
        }
    }
}
